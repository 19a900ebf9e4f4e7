/*
 * Prevalence commands that keep the session's server list. A server is matched by case-insensitive
 * name together with port number. AddServerCommand updates the match or appends a new server, and
 * DeleteServerCommand removes the match.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;

namespace Qualetec.Windows.Common.Database
{
	[Serializable]
	public class AddServerCommand : ICommand
	{
		private string _name;
		private string _url;
		private int _port;
		private int _protocolType;
		private bool _isDefault;

		/// <summary>
		/// Name and URL must be non-blank and port must be positive. Every failure throws
		/// ArgumentNullException. The protocol type is not checked.
		/// </summary>
		public AddServerCommand(string name, string url, int port, int protocolType, bool isDefault)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				throw new ArgumentNullException("name");
			}

			if (string.IsNullOrWhiteSpace(url))
			{
				throw new ArgumentNullException("URL");
			}

			if (port <= 0)
			{
				throw new ArgumentNullException("port");
			}
			_name = name;
			_url = url;
			_port = port;
			_protocolType = protocolType;
			_isDefault = isDefault;
		}

		#region ICommand Members

		object ICommand.Execute(object system)
		{
			var session = system as ApplicationDataSession;
			// Example: a stored "Main" on port 8080 matches name "MAIN" with port 8080 and is
			// updated, but "Main" with port 8081 finds no match and adds a second entry.
			var found = session.Servers.FirstOrDefault(s => s.Name.Equals(_name, StringComparison.InvariantCultureIgnoreCase) && s.PortNumber == _port);

			if (found != null)
			{
				UpdateServer(found);
			}
			else
			{
				AddNewServer(session.Servers);
			}

			return true;
		}

		#endregion

		private void AddNewServer(System.Collections.ObjectModel.Collection<CompanyServer> servers)
		{
			var server = new CompanyServer() { Name = _name, Url = _url, PortNumber = _port, Protocol = _protocolType, IsDefault = _isDefault };
			servers.Add(server);
		}

		/// <summary>
		/// Name is not overwritten, so the stored casing stays. PortNumber is set to the same value
		/// it was matched on.
		/// </summary>
		private void UpdateServer(CompanyServer found)
		{
			found.Url = _url;
			found.Protocol = _protocolType;
			found.PortNumber = _port;
			found.IsDefault = _isDefault;
		}
	}

	[Serializable]
	public class DeleteServerCommand : ICommand
	{
		private string _name;
		private int _port;

		/// <summary>
		/// Only the name is validated; the port is stored as given.
		/// </summary>
		public DeleteServerCommand(string name, int port)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				throw new ArgumentNullException("name");
			}

			_name = name;
			_port = port;
		}

		#region ICommand Members

		object ICommand.Execute(object system)
		{
			var session = system as ApplicationDataSession;
			var found = session.Servers.FirstOrDefault(s => s.Name.Equals(_name, StringComparison.InvariantCultureIgnoreCase) && s.PortNumber == _port);

			// Remove returns whether an entry was taken out, so the command yields false when no
			// server matched.
			return session.Servers.Remove(found);
		}

		#endregion
	}
}
