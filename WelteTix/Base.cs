namespace WelteTix
{
    public static class Base
    {
        public const string PROGRAM_VERSION = GlobalVersion.ProductVersion;
    }
}
