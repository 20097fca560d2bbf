// Example host: does the ABP host's part and calls each job.
using System;
using System.Linq;
using IxvoLio.Abp.Identity;
using IxvoLio.Abp.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Identity;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.Modularity;

// Seeds an in-memory SQLite identity database and prints one line per repository job for the test
// to match. The module is configured first so that its extension mappings exist before the context
// builds its model.
new IxvoLioAbpIdentityEntityFrameworkCoreModule().ConfigureServices(new ServiceConfigurationContext());
var db = new IdentityDbContext(new DbContextOptionsBuilder<IdentityDbContext>().UseSqlite("Data Source=:memory:").Options);
// An in-memory SQLite database lives only while its connection is open, so holding the connection
// open keeps the schema that EnsureCreated makes.
db.Database.OpenConnection();
db.Database.EnsureCreated();
var ann = new IdentityUser { UserName = "ann", PhoneNumber = "555", PhoneNumberConfirmed = true };
var bob = new IdentityUser { UserName = "bob", Name = "Bob Ray", PhoneNumber = "555" };
var sales = new OrganizationUnit { DisplayName = "Sales" };
var east = new OrganizationUnit { DisplayName = "East", ParentId = sales.Id };
db.AddRange(ann, bob, sales, east);
await db.SaveChangesAsync();

// GetMaxLength is null when no length is set, which leaves a trailing space that Trim removes, so
// Leader prints without a number.
var extras = db.Model.GetEntityTypes().SelectMany(e => e.GetProperties()).Where(p => p.IsIndexerProperty());
Console.WriteLine($"columns: {string.Join(", ", extras.Select(p => $"{p.Name} {p.GetMaxLength()}".Trim()))}");
IIdentityUserRepository users = new IdentityUserRepository(db);
IOrganizationUnitRepository units = new OrganizationUnitRepository(db);
Console.WriteLine($"name: {await users.GetNameAsync(bob.Id)}");
Console.WriteLine($"filter a: {string.Join(",", (await users.GetListAsync("a")).Select(u => u.UserName).Order())}; no filter: {(await users.GetListAsync(null)).Count}");
// Both users have the number 555, and with the flag false the test expects unconfirmed bob.
Console.WriteLine($"phone unconfirmed: {(await users.FindByPhoneNumberAsync("555", false))?.UserName}");
await users.SetLeaderAsync([bob.Id], ann.Id);
// The query is deferred, so the Count below runs it again after the leader is cleared.
var led = db.Users.Where(u => EF.Property<Guid?>(u, ObjectExtensionNameConsts.Leader) == ann.Id).Select(u => u.UserName);
Console.WriteLine($"led by ann: {string.Join(",", led)}");
await users.SetLeaderAsync([bob.Id], null);
Console.WriteLine($"led after clearing: {led.Count()}");
Console.WriteLine($"full name: {await units.GetFullDisplayNameAsync(east.Id, "Corp")}");

public partial class Program;
