/*
 * Shows the saved company servers in a grid and lets the user add, remove or discover them.
 * OnShown creates the binding list and wires the grid's buttons before the first load. Every add,
 * delete or discovery ends by reloading the whole list from ApplicationSession. Loading enumerates
 * servers on a background scheduler and pushes them into the bound list in pairs. Discovery sends
 * a UDP probe for ICompanyService, lists the endpoints that answered and saves each one if the
 * user agrees. The button handler is detached when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.ServiceModel.Discovery;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Database;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Controls.Button;

namespace Qualetec.Windows.Application
{
	public partial class frmServerList : Form
	{
		/// <summary>
		/// Holds the subscription from the most recent load and is replaced on each reload.
		/// </summary>
		IDisposable			_observable;
		AsyncBindingList<CompanyServer>
							_servers;

		public frmServerList()
		{
			InitializeComponent();
		}

		protected override void OnShown(EventArgs e)
		{
			// Setup must come first, because LoadServers uses _servers, which Setup creates.
			Setup();

			base.OnShown(e);

			LoadServers();
		}

		protected override void OnClosed(EventArgs e)
		{
			RemoveEventHandlers();
			
			base.OnClosed(e);
		}

		void Setup()
		{
			_servers = new AsyncBindingList<CompanyServer>(qualetecDataGridView1);
			qualetecDataGridView1.DataSource = _servers;

			qualetecGrid1.GridResult = qualetecDataGridView1;
			qualetecGrid1.Setup();
			// The grid's Select button is relabelled and reused to start discovery, as routed in
			// qualetecGrid1_ButtonClick.
			qualetecGrid1.Buttons.ButtonSelect.Text = "Discover";

			// Pressing Escape acts as the grid's Close button.
			CancelButton = qualetecGrid1.Buttons.ButtonClose;

			AddEventHandlers();
		}

		void AddEventHandlers()
		{
			qualetecGrid1.ButtonClick += qualetecGrid1_ButtonClick;
		}

		void RemoveEventHandlers()
		{
			qualetecGrid1.ButtonClick -= qualetecGrid1_ButtonClick;
		}

		void LoadServers()
		{
			_servers.Clear();

			// Servers are grouped in pairs, so five servers reach AddRange as 2, 2 and then 1,
			// with the partial buffer flushed on completion. Finally enables Delete only if the
			// list ended non-empty. The error handler is empty, so a failed load keeps any rows
			// already added.
			_observable = GetAllServers().
				ToObservable(
					Scheduler.Default).
				Buffer(2).
				ObserveOn(
					System.Threading.SynchronizationContext.Current).
				Finally(() =>
					qualetecGrid1.AllowDelete = _servers.Any()).
				Subscribe(server =>
					_servers.AddRange(server),
					ex =>
					{
					});
		}

		/// <summary>
		/// The iterator defers LoadCompanyServers until the observable enumerates it on the
		/// background scheduler.
		/// </summary>
		IEnumerable<CompanyServer> GetAllServers()
		{
			foreach (var server in ApplicationSession.LoadCompanyServers())
				yield return server;
		}

		void qualetecGrid1_ButtonClick(object sender, ButtonType buttonType, EventArgs e)
		{
			switch (buttonType)
			{
				case ButtonType.Add:
					OnAddServer();
					break;

				case ButtonType.Delete:
					OnDeleteServer();
					break;

				case ButtonType.Select:
					OnDiscoverServers();
					break;
			}
		}

		void OnDiscoverServers()
		{
			// Discovery blocks until done, so the reload sees any servers the user chose to save.
			DiscoverService();
			LoadServers();
		}

		void OnAddServer()
		{
			using (frmCompanyServer frm = new frmCompanyServer())
			{
				frm.ShowDialog();

				// Reloads whatever the dialog returned, because the list is always read back from
				// the session.
				LoadServers();
			}
		}

		void OnDeleteServer()
		{
			CompanyServer Server = qualetecDataGridView1.SelectedRow.DataBoundItem as CompanyServer;

			if (MessageBox.Show(
				string.Format(
					"Remove Company Server\r\n\r\n" +
					"Do you want to remove Company Server\r\n" +
					"'{0}'?", Server.Url),
				"Qualetec Workshop",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				ApplicationSession.DeleteServer(Server);
				LoadServers();
			}
		}

		void DiscoverService()
		{
			DiscoveryClient VsdClient = new DiscoveryClient(
				new UdpDiscoveryEndpoint());

			FindCriteria fcsearchvsd = new FindCriteria(typeof(ICompanyService));
			// Find returns once two services answer; otherwise it waits out the criteria's
			// duration, blocking the UI thread.
			fcsearchvsd.MaxResults = 2;
			//create new discoveryclient of type uddiscoveryendpoint for transmitting broadcast requesting details of the server software at users network 
			//search details..broadcast message..if there is a host on the network with the required details the response in the form of hostname/IP
			//will be embodied within the endpoint collection

			System.Collections.ObjectModel.Collection<EndpointDiscoveryMetadata> endpoints = null;

			try
			{
				ApplicationManager.ApplicationBusy(true);

				endpoints = VsdClient.Find(fcsearchvsd).Endpoints;
			}
			finally
			{
				// Runs even when Find throws, closing the client and clearing the busy state
				// before the exception propagates.
				VsdClient.Close();

				ApplicationManager.ApplicationBusy(false);
			}

			InformToAdd(endpoints);
		}

		static void InformToAdd(System.Collections.ObjectModel.Collection<EndpointDiscoveryMetadata> collections)
		{
			if (collections != null &&
				collections.Any())
			{
				// The lambda captures Index, so lines are numbered 1, 2, 3 as ToArray enumerates
				// them once.
				int Index = 1;

				//separate the addresses of the endpoints within the endpoint collection with new line separator to be displayed in message box 
				var Server = string.Join(
					Environment.NewLine,
					collections.Select(endpoint =>
						(Index++).ToString() + ". " + endpoint.Address.Uri.GetLeftPart(UriPartial.Authority)).ToArray());

				if (MessageBox.Show(
					string.Format(
						"Server Discovery\r\n\r\n" +
						"The following servers are available:\r\n{0}\r\n\r\n" +
						"Would you like to add them to the list?",
						Server),
					"Qualetec Workshop",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Information) == DialogResult.Yes)
				{
					foreach (var endpoint in collections)
					{
						ApplicationSession.AddServer(new CompanyServer
						{
							Name = endpoint.Address.Uri.Host,
							PortNumber = endpoint.Address.Uri.Port,
							Protocol = GetProtocolType(endpoint.Address.Uri.Scheme),
							Url = endpoint.Address.Uri.GetLeftPart(UriPartial.Authority)
						});
					}
				}
			}
		}

		#region Receive

		/// <summary>
		/// Qualetec.DorlaBex.Proxy.CompanyService uses its own internal Protocol E.g. http.Net.tcp
		/// </summary>
		static int GetProtocolType(string schema)
		{
			switch (schema)
			{
				case "http":
					return 1;
				case "https":
					return 2;
				case "net.tcp":
					return 3;
				default:
					throw new NotSupportedException("protocol type");
			}
		}

		#endregion
	}
}
