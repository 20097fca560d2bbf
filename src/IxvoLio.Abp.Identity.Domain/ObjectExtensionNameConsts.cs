/*
 * Extra-property names kept in one place so that setters, EF Core columns and EF.Property queries
 * all use the same strings.
 */
namespace IxvoLio.Abp.Identity
{
    public static class ObjectExtensionNameConsts
    {
        public const string DisplayName = "DisplayName";
        public const string Leader = "Leader";
        public const string MainOrganizationUnit = "MainOrganizationUnit";
        public const string Secretary = "Secretary";
    }
}
