/*
 * Stores a user's leader id as an extra property under the shared Leader name, and null clears it.
 */
using System;
using Volo.Abp.Identity;

namespace IxvoLio.Abp.Identity
{
    public static class IdentityUserExtensions
    {
        public static void SetLeader(this IdentityUser user, Guid? leaderId)
        {
            user.SetProperty(ObjectExtensionNameConsts.Leader, leaderId);
        }
    }
}
