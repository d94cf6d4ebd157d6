// Stand-in for Wwise's AkUtilities: ShortIDGenerator.Compute is the 32-bit FNV-1 hash of the lower-cased name, as Wwise computes IDs.
public static class AkUtilities
{
    public class ShortIDGenerator
    {
        public static uint Compute(string in_name)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(in_name.ToLowerInvariant());
            uint hash = 2166136261;
            foreach (var b in bytes)
            {
                hash *= 16777619;
                hash ^= b;
            }
            return hash;
        }
    }
}
