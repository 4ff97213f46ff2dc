/// <summary>
/// These are const, so other assemblies get these values copied in at their build.
/// </summary>
public static class GlobalVersion
{
    public const string ProductVersion = "1.0.0.39";

    public const string Copyright = "© The Mellanix Company, Inc. 2007-2011 All rights reserved.";

    public const string Company = "The Mellanix Company";
}
