/*
 * Serializable wrapper that keeps an acoustic texture reference in a typed field and reports the
 * AcousticTexture object type.
 */
namespace AK.Wwise
{
	[System.Serializable]
	public class AcousticTexture : BaseType
	{
		public WwiseAcousticTextureReference WwiseObjectReference;
		public override WwiseObjectReference ObjectReference
		{
			get
			{
				return this.WwiseObjectReference;
			}
			set
			{
				// A reference of any other type is stored as null by the as cast.
				this.WwiseObjectReference = value as WwiseAcousticTextureReference;
			}
		}

		public override WwiseObjectType WwiseObjectType
		{
			get
			{
				return WwiseObjectType.AcousticTexture;
			}
		}
	} // public class AcousticTexture
} // namespace AK.Wwise
