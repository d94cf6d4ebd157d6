namespace AK.Wwise {
	[System.Serializable]
	public class CallbackFlags
	{
		/// <summary>
		/// Kept as one uint so the flags serialize along with the object that owns them.
		/// </summary>
		public uint value;
	} // public class CallbackFlags
} // namespace AK.Wwise
