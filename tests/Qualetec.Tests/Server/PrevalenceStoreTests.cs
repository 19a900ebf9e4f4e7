/*
 * Checks the prevalence store directly. Each test opens engines on its own temporary folder, which
 * Dispose deletes, and opens a second engine on the folder to see what a restart would load. One
 * test shows that commands are replayed from disk, and that a snapshot followed by further
 * commands still restores all of them. The other shows that a command that throws reaches the
 * caller and changes neither the live system nor what a reopened engine loads.
 */
using System;
using System.IO;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class PrevalenceStoreTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a fresh folder and no two
        /// tests share store files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "store" + Guid.NewGuid().ToString("N"));

        public void Dispose() { Directory.Delete(folder, true); }

        PrevalenceEngine Open() { return PrevalenceActivator.CreateTransparentEngine(typeof(DorlaBexSystem), folder); }

        static DorlaBexSystem System(PrevalenceEngine engine) { return (DorlaBexSystem)engine.PrevalentSystem; }

        static Customer NewCustomer(string name) { return new Customer { CustomerCode = name.ToUpper(), CustomerName = name }; }

        [Fact]
        public void CommandsSurviveARestartAndASnapshot()
        {
            var engine = Open();
            engine.ExecuteCommand(new AddCustomerCommand(NewCustomer("Ann")));
            // A second engine on the same folder already sees Ann before any snapshot is taken, so
            // the command was on disk as soon as it ran.
            Assert.Equal("Ann", System(Open()).Customers.Single().CustomerName);

            // Bob is added after the snapshot, so the reopened engine must load the snapshot and
            // the later command together to list both names.
            engine.TakeSnapshot();
            engine.ExecuteCommand(new AddCustomerCommand(NewCustomer("Bob")));

            var names = System(Open()).Customers.Select(c => c.CustomerName).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "Ann", "Bob" }, names);
        }

        [Fact]
        public void AFailingCommandReachesTheCallerAndChangesNothing()
        {
            var engine = Open();
            engine.ExecuteCommand(new AddCustomerCommand(NewCustomer("Ann")));

            // Editing a customer that was never added throws ArgumentException to the caller.
            // Afterwards the live system and a reopened engine both hold only Ann, so nothing of
            // the failed command was kept.
            Assert.Throws<ArgumentException>(() => engine.ExecuteCommand(new EditCustomerCommand(NewCustomer("Bob"))));
            Assert.Equal("Ann", System(engine).Customers.Single().CustomerName);
            Assert.Equal("Ann", System(Open()).Customers.Single().CustomerName);
        }
    }
}
