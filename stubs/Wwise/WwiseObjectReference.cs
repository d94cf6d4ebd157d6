// Stand-in for Wwise's WwiseObjectReference assets: a ScriptableObject naming one Wwise object; Id is the ShortID of its name.
using UnityEngine;

public abstract class WwiseObjectReference : ScriptableObject
{
    [SerializeField] private string objectName;

    public string ObjectName { get { return objectName; } set { objectName = value; } }
    public virtual string DisplayName { get { return ObjectName; } }
    public virtual uint Id { get { return AkUtilities.ShortIDGenerator.Compute(ObjectName); } }
    public abstract WwiseObjectType WwiseObjectType { get; }
}

public class WwiseAcousticTextureReference : WwiseObjectReference
{
    public override WwiseObjectType WwiseObjectType { get { return WwiseObjectType.AcousticTexture; } }
}

public class WwiseAuxBusReference : WwiseObjectReference
{
    public override WwiseObjectType WwiseObjectType { get { return WwiseObjectType.AuxBus; } }
}
