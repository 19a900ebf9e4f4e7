/*
 * Exercises repositories and the unit of work against the running test server's database. Some
 * tests add, change and remove categories through a unit of work and page through them. They then
 * open the database folder with a second prevalence engine to confirm what reached disk. Others
 * check that duplicate and missing records are refused, and that auditing writes one entry for a
 * create and one for a change. The rest check that a renamed location is replayed with its new
 * name, and that a started database needs no upgrade and holds privileges.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class RepositoryTests
    {
        /// <summary>
        /// xUnit runs the constructor before every test, so each test finds the server started
        /// before it uses the repositories or the Agent.
        /// </summary>
        public RepositoryTests() { TestServer.Start(); }

        /// <summary>
        /// Searches categories by description, sorted by CategoryName descending, skips skip
        /// records, takes take, and returns the names.
        /// </summary>
        static string[] Find(string description, int skip, int take)
        {
            return Repositories.ItemCategoryRepository.FindCategory(new FindCategoryRequest
            {
                Description = description,
                Paging = new Paging { OrderBy = "CategoryName", Descending = true, Skip = skip, Take = take }
            }).Records.Select(c => c.CategoryName).ToArray();
        }

        [Fact]
        public void UnitOfWorkAddsFindsUpdatesAndDeletes()
        {
            // The three names share a tag, which keeps this run's categories apart from those left
            // in the shared database by earlier runs.
            var tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var names = new[] { "Brakes " + tag, "Filters " + tag, "Tyres " + tag };
            var repository = Repositories.ItemCategoryRepository;
            using (var uow = new UnitOfWork())
            {
                foreach (var name in names)
                    uow.RegisterNew(new ItemCategory { CategoryName = name }, repository);
                uow.Commit();
            }

            // Searching by the upper-cased tag still finds all three, so the description match
            // ignores case here. Descending order gives Tyres, Filters, Brakes, and skipping 1
            // while taking 1 leaves only Filters.
            Assert.Equal(new[] { names[2], names[1], names[0] }, Find(tag.ToUpper(), 0, 10));
            Assert.Equal(new[] { names[1] }, Find(tag, 1, 1));

            // In one unit, Brakes is renamed and registered as changed while Tyres is registered
            // as removed. That leaves Filters and "Brake pads", and descending order lists Filters
            // first.
            var brakes = (ItemCategory)repository.FindCategory(new FindCategoryRequest { Description = names[0] }).Records.Single();
            using (var uow = new UnitOfWork())
            {
                brakes.CategoryName = "Brake pads " + tag;
                uow.RegisterChanged(brakes, repository);
                uow.RegisterRemoved(repository.FindCategory(new FindCategoryRequest { Description = names[2] }).Records.Single(), repository);
                uow.Commit();
            }
            Assert.Equal(new[] { names[1], "Brake pads " + tag }, Find(tag, 0, 10));

            // A second engine on the server's database folder loads what was written to disk. It
            // must show the rename, and must not show the removed category.
            var stored = (DorlaBexSystem)PrevalenceActivator.CreateTransparentEngine(typeof(DorlaBexSystem), TestServer.DatabaseFolder).PrevalentSystem;
            Assert.Equal(new[] { "Brake pads " + tag, names[1] }, stored.ItemCategories.Where(c => c.CategoryName.Contains(tag)).Select(c => c.CategoryName).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void DuplicatesAndMissingRecordsAreRefused()
        {
            var name = "Oils " + Guid.NewGuid().ToString("N");
            var repository = Repositories.ItemCategoryRepository;
            repository.PersistNewItem(new ItemCategory { CategoryName = name });

            // An upper-cased copy of the name still counts as a duplicate. Updating or deleting a
            // name that was never added is reported as not found. Afterwards the first record is
            // still the only match.
            Assert.Throws<DuplicateRecordException>(() => repository.PersistNewItem(new ItemCategory { CategoryName = name.ToUpper() }));
            Assert.Throws<RecordNotFoundException>(() => repository.PersistUpdatedItem(new ItemCategory { CategoryName = "Nowhere" }));
            Assert.Throws<RecordNotFoundException>(() => repository.PersistDeletedItem(new ItemCategory { CategoryName = "Nowhere" }));
            Assert.Single(repository.FindCategory(new FindCategoryRequest { Description = name }).Records);
        }

        [Fact]
        public void AuditorsTurnChangesIntoAuditLogEntries()
        {
            TestServer.EnsureCompany();
            // A random code makes the customer new on each run. Its two commits, a create and a
            // Website change, must leave exactly two audit entries: the created entry and one
            // ending with the new value.
            var customer = new Customer { CustomerCode = Guid.NewGuid().ToString("N").Substring(0, 8), CustomerName = "Audit Motors" };
            using (var uow = new UnitOfWork())
            {
                uow.RegisterNew(customer, Repositories.CustomerRepository);
                uow.Commit();
                customer.Website = "garage.example";
                uow.RegisterChanged(customer, Repositories.CustomerRepository);
                uow.Commit();
            }
            var entries = Repositories.AuditLog.FindAuditLogSummary(new FindAuditLogSummaryRequest { AuditableId = customer.Id }).Records.Select(a => a.Description).ToList();
            Assert.Contains("Customer Audit Motors created", entries);
            Assert.Contains(entries, e => e.EndsWith("changed to garage.example"));
            Assert.Equal(2, entries.Count);
        }

        [Fact]
        public void ARenamedLocationKeepsItsNewNameWhenTheJournalIsReplayed()
        {
            TestServer.SignInAdministrator();
            // The location is added and renamed through the Agent, and then a second engine loads
            // the database folder. The name it holds must be the second name, not the first.
            var location = new Qualetec.DorlaBex.Service.Common.DTO.Location { Id = Guid.NewGuid(), LocationName = "Shelf " + Guid.NewGuid().ToString("N") };
            Assert.True(Agent.ProductService.AddLocation(new AddLocationRequest { Locations = new[] { location } }).Success);
            location.LocationName = "Bin " + Guid.NewGuid().ToString("N");
            Assert.True(Agent.ProductService.UpdateLocation(new UpdateLocationRequest { Locations = new[] { location } }).Success);

            var stored = (DorlaBexSystem)PrevalenceActivator.CreateTransparentEngine(typeof(DorlaBexSystem), TestServer.DatabaseFolder).PrevalentSystem;
            Assert.Equal(location.LocationName, stored.Locations[location.Id].LocationName);
        }

        [Fact]
        public void UpgradeScriptsRunOnceOnAFreshDatabase()
        {
            // Reads the scripts under that namespace in the loader's assembly, with
            // "DatabaseVersion" as the version key. Since the server has already started, no
            // upgrade is pending, the current version is above zero and privileges exist.
            var upgrader = new PrevalenceScriptUpgrader("Qualetec.DorlaBex.Repository.Loader.UpgradeScripts", typeof(Qualetec.DorlaBex.Repository.Loader.ScriptUpgrader).Assembly, "DatabaseVersion");
            Assert.False(upgrader.NeedsUpgrading());
            Assert.True(upgrader.CurrentVersion > 0);
            Assert.NotEmpty(Repositories.PrevilegeRepository.FindPrivilege(new FindPrivilegeRequest()).Records);
        }
    }
}
