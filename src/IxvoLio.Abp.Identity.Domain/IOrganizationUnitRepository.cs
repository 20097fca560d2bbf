/*
 * Contract for a unit's full display name: for East under Sales with root "Corp", the example
 * expects "Corp/Sales/East".
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace IxvoLio.Abp.Identity
{
    public interface IOrganizationUnitRepository
    {
        Task<string?> GetFullDisplayNameAsync(Guid id, string rootName = "", string separator = "/", bool reverse = false, CancellationToken cancellationToken = default);
    }
}
