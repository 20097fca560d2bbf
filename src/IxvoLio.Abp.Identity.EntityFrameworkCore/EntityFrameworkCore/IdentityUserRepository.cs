/*
 * Extends the stock EF Core identity user repository with queries by user ID, name filter and
 * phone number, plus a bulk leader assignment. Each method gets the user set or DbContext from the
 * base repository. SetLeaderAsync is the only member that writes, and it saves its own changes.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Identity;
using Volo.Abp.Identity.EntityFrameworkCore;
using System.Linq;
using Volo.Abp;
using System.Linq.Expressions;

namespace IxvoLio.Abp.Identity.EntityFrameworkCore
{
    public class IdentityUserRepository
        : EfCoreIdentityUserRepository,
        IIdentityUserRepository
    {
        public IdentityUserRepository(IDbContextProvider<IIdentityDbContext> dbContextProvider)
            : base(dbContextProvider)
        {

        }

        public async Task<string?> GetNameAsync(Guid id, CancellationToken cancellationToken = default)
        {
            // Projects only the Name column, so no full user entity is loaded. A missing ID yields
            // null.
            return await (await GetDbSetAsync()).Where(x => x.Id.Equals(id)).Select(x=>x.Name).FirstOrDefaultAsync(cancellationToken);
        }

        public async Task<List<IdentityUser>> GetListAsync(string? filter, bool includeDetails = false, CancellationToken cancellationToken = default)
        {
            // A null filter skips the text test and returns every user; otherwise a user matches
            // when either Name or UserName contains the filter.
            return await (await GetDbSetAsync()).IncludeDetails(includeDetails).Where(x=>filter == null || x.Name.Contains(filter) || x.UserName.Contains(filter)).ToListAsync(cancellationToken);
        }

        public async Task<IdentityUser?> FindByPhoneNumberAsync(string phoneNumber, bool isConfirmed = true, bool includeDetails = false, CancellationToken cancellationToken = default)
        {
            // isConfirmed is matched exactly, so passing false finds only unconfirmed numbers, not
            // any number.
            return await (await GetDbSetAsync()).IncludeDetails(includeDetails).Where(user => user.PhoneNumber == phoneNumber && user.PhoneNumberConfirmed == isConfirmed).FirstOrDefaultAsync(cancellationToken);
        }

        public async Task SetLeaderAsync(List<Guid> ids, Guid? leaderId)
        {
            var dbContext = await GetDbContextAsync();

            var leaderUser = await dbContext.Users.FirstOrDefaultAsync(x=>x.Id.Equals(leaderId));

            // Assignment goes ahead to clear the leader (null) or to set a leader that exists; an
            // unknown leaderId makes the call do nothing.
            if (leaderId == null || leaderUser != null)
            {
                var users = await dbContext.Users.Where(x=>ids.Contains(x.Id)).ToListAsync();

                foreach (var user in users)
                {
                    user.SetLeader(leaderId);
                }

                // Saving is skipped when none of the given IDs matched a user.
                if (!users.IsNullOrEmpty())
                {
                    dbContext.Users.UpdateRange(users);
                    await dbContext.SaveChangesAsync();
                }
            }
        }
    }
}
