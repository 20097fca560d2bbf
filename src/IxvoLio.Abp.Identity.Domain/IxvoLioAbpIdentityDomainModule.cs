/*
 * Declares the domain layer's ABP module, which adds no configuration of its own.
 */
using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Identity
{
    public class IxvoLioAbpIdentityDomainModule : AbpModule;
}
