/*
 * Contract for the user reads and the bulk leader update that the example calls through an
 * implementation built on the DbContext.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Identity;

namespace IxvoLio.Abp.Identity
{
    public interface IIdentityUserRepository
    {
        Task<string?> GetNameAsync(Guid id, CancellationToken cancellationToken = default);

        Task<List<IdentityUser>> GetListAsync(string? filter, bool includeDetails = false, CancellationToken cancellationToken = default);

        Task<IdentityUser?> FindByPhoneNumberAsync(string phoneNumber, bool isConfirmed = true, bool includeDetails = false, CancellationToken cancellationToken = default);

        /// <summary>
        /// Passing null as leaderId clears the leader, and the example then counts no user as led.
        /// </summary>
        Task SetLeaderAsync(List<Guid> ids, Guid? leaderId);
    }
}
