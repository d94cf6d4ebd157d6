/*
 * Serializable wrapper that keeps an aux bus reference in a typed field and reports the AuxBus
 * object type.
 */
namespace AK.Wwise
{
	[System.Serializable]
	public class AuxBus : BaseType
	{
		public WwiseAuxBusReference WwiseObjectReference;
		public override WwiseObjectReference ObjectReference
		{
			get
			{
				return this.WwiseObjectReference;
			}
			set
			{
				// The as cast stores null for a reference of another type.
				this.WwiseObjectReference = value as WwiseAuxBusReference;
			}
		}

		public override WwiseObjectType WwiseObjectType
		{
			get
			{
				return WwiseObjectType.AuxBus;
			}
		}
	} // public class AuxBus
} // namespace AK.Wwise
