namespace Processcostv3.Application.Features
{
    public static class VkOrgCacheKey
    {
        public const string GetAllCacheKey = "all-vkorg";
    }

    /// <summary>
    /// The add/edit handler removes this same key after saving, so a saved kind shows in the list.
    /// </summary>
    public static class SystemkomponentenArtCacheKey
    {
        public const string GetAllCacheKey = "all-systemkomponentenart";
    }
}
