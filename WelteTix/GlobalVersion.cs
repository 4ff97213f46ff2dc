public static class GlobalVersion
{

    /// <summary>
    /// Shared version and company strings for the product.
    /// </summary>
    public const string ProductVersion = "1.0.0.39";
    public const string Copyright = "© The Mellanix Company, Inc. 2007-2011 All rights reserved.";
    public const string Company = "The Mellanix Company";
}
