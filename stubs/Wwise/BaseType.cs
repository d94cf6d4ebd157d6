// Stand-in for Wwise's AK.Wwise.BaseType: a serializable field that points at a WwiseObjectReference; Name and Id come from it.
namespace AK.Wwise
{
    [System.Serializable]
    public abstract class BaseType
    {
        public abstract WwiseObjectReference ObjectReference { get; set; }
        public abstract WwiseObjectType WwiseObjectType { get; }

        public virtual string Name
        {
            get { return IsValid() ? ObjectReference.DisplayName : string.Empty; }
        }

        public uint Id
        {
            get { return IsValid() ? ObjectReference.Id : 0; }
        }

        public virtual bool IsValid()
        {
            return ObjectReference != null;
        }
    }
}
