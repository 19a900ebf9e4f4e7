/*
 * Checks that QualetecContainer builds a registered implementation, passes a resolve argument to a
 * matching constructor, and throws ArgumentException for an interface that was never registered.
 */
using System;
using ValroRen;
using Xunit;

namespace Qualetec.Tests
{
    public class ContainerTests
    {
        public interface IGreeter { string Name { get; } }
        public class Greeter : IGreeter
        {
            /// <summary>
            /// The parameterless constructor gives "default", which a Resolve without arguments is
            /// expected to use.
            /// </summary>
            public Greeter() : this("default") { }
            public Greeter(string name) { Name = name; }
            public string Name { get; }
        }

        [Fact]
        public void ResolvesRegisteredTypesAndRefusesOthers()
        {
            var container = new QualetecContainer();
            container.RegisterType<IGreeter, Greeter>();
            Assert.Equal("default", container.Resolve<IGreeter>().Name);
            Assert.Equal("Ann", container.Resolve<IGreeter>("Ann").Name);
            Assert.Throws<ArgumentException>(() => container.Resolve<IDisposable>());
        }
    }
}
