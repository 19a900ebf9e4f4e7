/*
 * A dialog that collects a server name, port and protocol and shows the composed address in a
 * read-only preview box that is rebuilt as the user types. The OK button is enabled only while
 * that composition is valid. Clicking it points the shared Proxy.Agent at the server and asks it
 * for company information. A server that answers is saved through ApplicationSession and the
 * form closes; one that cannot be reached shows a warning. Event handlers are attached when the form is
 * first shown and detached when it closes.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Database;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.ServiceModel.Discovery;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Service.Common.DTO;


using System.ServiceModel;
using Qualetec.Log;


namespace Qualetec.Windows.Application
{
    public partial class frmCompanyServer : Form
    {
        public frmCompanyServer()
        {
            InitializeComponent();
        }


        protected override void OnShown(EventArgs e)
        {
            Setup();
            base.OnShown(e);
        }

        /// <summary>
        /// Detaches the four handlers that Setup attached, so no handler runs against a closed
        /// form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            RemoveEventHandlers();
            base.OnClosed(e);
        }


        private void Setup()
        {
            // The default port is set before the handlers are attached, so this assignment does
            // not rebuild the preview. The preview keeps its designer text until the name field
            // changes.
            txtPort.Text = "8083";       
            AddEventHandlers();
        }


        private void AddEventHandlers()
        {
            txtUrlServer.TextChanged += new EventHandler(txtUrlServer_TextChanged);   
            txtPort.TextChanged += new EventHandler(txtPort_TextChanged);   
            btnOk.EnabledChanged += new EventHandler(btnOk_EnabledChanged);
            btnOk.Click += new EventHandler(btnOk_Click);
        }

        private void RemoveEventHandlers()
        {         
            txtUrlServer.TextChanged -= new EventHandler(txtUrlServer_TextChanged);
            txtPort.TextChanged -= new EventHandler(txtPort_TextChanged);  
            btnOk.EnabledChanged -= new EventHandler(btnOk_EnabledChanged);
            btnOk.Click -= new EventHandler(btnOk_Click);
        }


        private void txtUrlServer_TextChanged(object sender, EventArgs e)
        {
            if (txtUrlServer.Text.Contains(":"))
            {
                txtPreview.Text = "Invalid Server Name or URL";
                btnOk.Enabled = false;
            }
            else
            {
                txtPreview.Text = string.Format("{0}://{1}:{2}", GetProtocolType(), txtUrlServer.Text, txtPort.Text);
                btnOk.Enabled = !string.IsNullOrWhiteSpace(txtUrlServer.Text);
            }



        }


        private void txtPort_TextChanged(object sender, EventArgs e)
        {
            txtUrlServer_TextChanged(sender, e);
        }



        /// <summary>
        /// Whenever OK turns disabled, the preview falls back to the message stored in its Tag.
        /// This also overwrites the "Invalid Server Name or URL" text set just before disabling,
        /// unless the button was already disabled and so raised no change event.
        /// </summary>
        private void btnOk_EnabledChanged(object sender, EventArgs e)
        {
            if (btnOk.Enabled == false)
            {
                txtPreview.Text = txtPreview.Tag.ToString();
            }
            
        }

        /// <summary>
        /// The saved Url is composed from the chosen protocol, name and port, and the protocol codes
        /// 1, 2 and 3 match those returned by GetCommunicationProtocol. A non-numeric port makes the
        /// connection attempt fail before the port is parsed here.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (TryConnectToServer())
            {
                Common.ApplicationSession.AddServer(new Common.Database.CompanyServer
                                                            {
                                                                Name = txtUrlServer.Text,
                                                                Url = string.Format("{0}://{1}:{2}", GetProtocolType(), txtUrlServer.Text, txtPort.Text),
                                                                PortNumber = int.Parse(txtPort.Text),
                                                                Protocol = rbtnHttp.Checked ? 1 : (rbtnHttps.Checked ? 2 : 3)
                                                            });

                this.Close();
            }
            else
            {
                // {0} is the platform newline, {1} the preview address and {2} the typed name. The
                // literal backslash-n is turned into a real newline after formatting.
                ApplicationManager.MessageShowWarning((string.Format("Unable to connect to this Server:\\n {1}{0}" +
                                                                         "{0}Possible reasons for failure include:\r\n" +
                                                                         "- The name, port number, or protocol for the Company Server is incorrect.\r\n" +
                                                                         "- The Company Server is offline.{0}" +
                                                                         "\r\nTechnical information (for administrator):\r\n" +
                                                                         "The remote name could not be resolved: '{2}'"
                                                                         ,
                                                                         System.Environment.NewLine, txtPreview.Text, txtUrlServer.Text)).Replace("\\n", "\n"), "Qualetec Workshop");
            }

        }

        private void txtUrlServer_Validating(object sender, CancelEventArgs e)
        {
            if (txtUrlServer.Text.Contains(":"))
            {
                txtPreview.Text = "Invalid Server Name or URL";
                btnOk.Enabled = false;
            }
        }

     
        /// <summary>
        /// Aborts any open service proxies before repointing the agent. The busy indicator is
        /// cleared in finally even when the call throws, and a failed call or an unreadable port
        /// counts as no connection.
        /// </summary>
        private bool TryConnectToServer()
        {
            Qualetec.DorlaBex.Proxy.Agent.AbortServices();


            CompanyInfoResponse company;
            try
            {
                ApplicationManager.ApplicationBusy(true);
                company = GetCompany(txtUrlServer.Text, int.Parse(txtPort.Text), GetCommunicationProtocol(GetProtocolType()));
            }
            catch (FormatException)
            {
                company = null;
            }
            catch (OverflowException)
            {
                company = null;
            }
            catch (CommunicationException)
            {
                company = null;
            }
            catch (TimeoutException)
            {
                company = null;
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }

            // A server that answers is kept, with or without a company yet (a fresh one is activated at login).
            return company != null && company.Success;
        }


        /// <summary>
        /// Maps a URI scheme to the numeric protocol code used by the agent and by saved servers.
        /// Any other scheme throws NotSupportedException.
        /// </summary>
        private int GetCommunicationProtocol(string protocol)
        {
            switch (protocol)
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


        /// <summary>
        /// HTTP is the fallback. HTTPS is checked before TCP, though the radio buttons allow only
        /// one choice at a time.
        /// </summary>
        private string GetProtocolType()
        {
            string protocolType = "http";
            if (rbtnHttps.Checked)
            {
                protocolType = "https";
            }
            else if (rbtnTCP.Checked)
            {
                protocolType = "net.tcp";
            }

            return protocolType;
        }


        /// <summary>
        /// Sends a UDP discovery probe for ICompanyService and stops at the first answer. It
        /// returns null when nothing replies, and otherwise returns a ServiceItem holding the host,
        /// the port and the company name, or an empty name when the company lookup returns null.
        /// </summary>
        private object DiscoverService()
        {
            DiscoveryClient discoveryClient = new DiscoveryClient(new UdpDiscoveryEndpoint());

            FindCriteria findCriteria = new FindCriteria(typeof(ICompanyService));           
            findCriteria.MaxResults = 1;
            FindResponse result;
            try
            {
                result = discoveryClient.Find(findCriteria);
            }
            catch
            {
                ((ICommunicationObject)discoveryClient).Abort();
                throw;
            }

            var endpointResult = result.Endpoints;
            discoveryClient.Close();

            if (endpointResult.Count == 0)
            {
                return null;
            }

            var endpointDiscoveryMetadata = endpointResult[0];
            var company = GetCompany(endpointDiscoveryMetadata.Address.Uri.Host, endpointDiscoveryMetadata.Address.Uri.Port, GetCommunicationProtocol(endpointDiscoveryMetadata.Address.Uri.Scheme)).CompanyInfo;

            return new ServiceItem(endpointDiscoveryMetadata.Address.Uri.Host, endpointDiscoveryMetadata.Address.Uri.Port , company == null ? "" : company.CompanyName);
        }


        /// <summary>
        /// SetServiceDetails changes the agent's shared target, so later CompanyService calls
        /// anywhere go to this server until it is set again.
        /// </summary>
        private CompanyInfoResponse GetCompany(string machineName, int port, int protocolType)
        {
            Qualetec.DorlaBex.Proxy.Agent.SetServiceDetails(machineName, port, protocolType);
            return Qualetec.DorlaBex.Proxy.Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest());
        }

    }
}
