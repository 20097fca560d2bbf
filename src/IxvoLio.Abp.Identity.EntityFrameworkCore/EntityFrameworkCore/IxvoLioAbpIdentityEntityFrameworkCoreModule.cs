/*
 * Registers extra properties as real EF Core columns through ABP object extensions. Role gets a
 * display name, users get a leader and main organization unit, and organization units get a leader
 * and secretary. DependsOn makes the stock identity EF Core module and the domain module load
 * before this module.
 */
using System;
using Volo.Abp.Identity;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectExtending;

namespace IxvoLio.Abp.Identity.EntityFrameworkCore
{
    [DependsOn(
        typeof(AbpIdentityEntityFrameworkCoreModule),
        typeof(IxvoLioAbpIdentityDomainModule)
        )]
    public class IxvoLioAbpIdentityEntityFrameworkCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            ObjectExtensionManager.Instance
                .MapEfCoreProperty<IdentityRole, string?>(ObjectExtensionNameConsts.DisplayName, (entityBuilder, propertyBuilder) =>
                {
                    // The role display-name column is limited to 100 characters.
                    propertyBuilder.HasMaxLength(100);
                });

            // Both user properties are nullable GUIDs, so existing rows need no value.
            ObjectExtensionManager.Instance.MapEfCoreProperty<IdentityUser, Guid?>(ObjectExtensionNameConsts.Leader)
                .MapEfCoreProperty<IdentityUser, Guid?>(ObjectExtensionNameConsts.MainOrganizationUnit);

            // Organization-unit leader and secretary are optional GUID columns, as on users.
            ObjectExtensionManager.Instance.MapEfCoreProperty<OrganizationUnit, Guid?>(ObjectExtensionNameConsts.Leader)
                .MapEfCoreProperty<OrganizationUnit, Guid?>(ObjectExtensionNameConsts.Secretary);
        }
    }
}
