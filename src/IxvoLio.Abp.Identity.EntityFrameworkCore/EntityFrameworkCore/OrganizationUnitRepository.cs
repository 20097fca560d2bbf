/*
 * Builds an organization unit's path of display names by walking ParentId links upward. The public
 * method passes an empty list to the protected recursive method, which adds names from the unit up
 * to its top ancestor. The public method then adds an optional root label, orders the list and
 * joins it. Each level costs one database query.
 */
using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.Identity;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace IxvoLio.Abp.Identity.EntityFrameworkCore
{
    public class OrganizationUnitRepository
        : EfCoreOrganizationUnitRepository,
        IOrganizationUnitRepository
    {
        public OrganizationUnitRepository(IDbContextProvider<IIdentityDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        public virtual async Task<string?> GetFullDisplayNameAsync(Guid id, string rootName = "", string separator = "/", bool reverse = false, CancellationToken cancellationToken = default)
        {
            var list = new List<string>();

            // Fills the list from the starting unit upward. For C under B under A, the list
            // becomes [C, B, A].
            await GetFullDisplayNameAsync(id, list, GetCancellationToken(cancellationToken));

            if (!rootName.IsNullOrWhiteSpace())
            {
                // The root label goes after the top ancestor, giving [C, B, A, Org].
                list.Add(rootName);
            }

            // With reverse false the list is flipped, giving "Org/A/B/C". With reverse true the
            // result is "C/B/A/Org". An unknown ID with no rootName gives an empty string.
            if (!reverse)
            {
                list.Reverse();
            }

            return string.Join(separator, list);
        }

        protected virtual async Task GetFullDisplayNameAsync(Guid? id, List<string> list, CancellationToken cancellationToken = default)
        {
            if (id != null)
            {
                var dbContext = await GetDbContextAsync();

                // Only the display name and parent ID are read, which is enough to take the next
                // step up.
                var info = await dbContext.Set<OrganizationUnit>().Where(ou => ou.Id == id).Select(ou => new
                {
                    ou.DisplayName,
                    ou.ParentId,
                    ou.Id
                }).FirstOrDefaultAsync(GetCancellationToken(cancellationToken));

                if (info != null)
                {
                    list.Add(info.DisplayName);

                    // Recursion stops at a unit with no parent, or at a parent ID that no longer
                    // matches a row.
                    if (info.ParentId != null)
                    {
                        await GetFullDisplayNameAsync(info.ParentId, list, GetCancellationToken(cancellationToken));
                    }
                }
            }
        }
    }
}
