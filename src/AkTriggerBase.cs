/// <summary>
/// Base for components that raise triggerDelegate on a Unity event, passing a game object or null.
/// GetAllDerivedTypes uses reflection to find every class in this class's assembly that derives
/// from it. It maps the short ID of each class name to that name, then adds Awake, Start and
/// Destroy entries. Dictionary.Add throws if two names give the same ID.
/// </summary>
public abstract class AkTriggerBase : UnityEngine.MonoBehaviour
{
    public delegate void Trigger(UnityEngine.GameObject in_gameObject);
    public AkTriggerBase.Trigger triggerDelegate;

    public static System.Collections.Generic.Dictionary<uint, System.String> GetAllDerivedTypes()
    {
        var list = new System.Collections.Generic.Dictionary<uint, System.String>();

        var parent = typeof(AkTriggerBase);
        var types = System.Reflection.Assembly.GetAssembly(parent).GetTypes();
        for (int i = 0; i < types.Length; ++i)
        {
            if (types[i].IsClass)
            {
                if (types[i].IsSubclassOf(parent) || (parent.IsAssignableFrom(types[i]) && parent != types[i]))
                {
                    var name = types[i].Name;
                    list.Add(AkUtilities.ShortIDGenerator.Compute(name), name);
                }
            }
        }

        list.Add(AkUtilities.ShortIDGenerator.Compute("Awake"), "Awake");
        list.Add(AkUtilities.ShortIDGenerator.Compute("Start"), "Start");
        list.Add(AkUtilities.ShortIDGenerator.Compute("Destroy"), "Destroy");

        return list;
    }
}
