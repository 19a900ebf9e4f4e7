/*
 * Serializable records kept in ApplicationDataSession: a form's window bounds and state, a company
 * server's connection details and default flag, and the time of the last update check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bamboo.Prevalence;

namespace Qualetec.Windows.Common.Database
{
	[Serializable]
	public class FormState
	{
		private Rectangle bounds;
		private FormWindowState state;
		/// <summary>
		/// FormStateCommand copies only Bounds and WindowState when it updates an existing entry,
		/// so this flag keeps the value it had when the entry was first stored.
		/// </summary>
		private bool isMaximized;

		public Rectangle Bounds
		{
			get { return bounds; }
			set { bounds = value; }
		}
		public FormWindowState WindowState
		{
			get { return state; }
			set { state = value; }
		}

		public bool IsMaximized
		{
			get { return isMaximized; }
			set { isMaximized = value; }
		}

		/// <summary>
		/// Dictionary key under which FormStateCommand stores this state; Execute uses it directly
		/// as the key.
		/// </summary>
		public string FormName { get; set; }
	}

	[Serializable]
	public class CompanyServer
	{
		private string _url;
		private int _portNumber;
		private int _protocolType;
		private string _name;
		private bool _isDefault;

		/// <summary>
		/// Together with PortNumber, Name identifies a server in AddServerCommand and
		/// DeleteServerCommand, compared without regard to case.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string Url
		{
			get
			{
				return _url;
			}
			set
			{
				_url = value;
			}
		}

		public int PortNumber
		{
			get
			{
				return _portNumber;
			}
			set
			{
				_portNumber = value;
			}
		}

		/// <summary>
		/// Stored as a plain int, exactly as the caller passes it.
		/// </summary>
		public int Protocol
		{
			get
			{
				return _protocolType;
			}
			set
			{
				_protocolType = value;
			}
		}

		public bool IsDefault
		{
			get
			{
				return _isDefault;
			}
			set
			{
				_isDefault = value;
			}
		}
	}

	[Serializable]
	public class ApplicationUpdate
	{
		private DateTime _lastCheckDate;

		public DateTime LastCheckDate
		{
			get { return _lastCheckDate; }
			set { _lastCheckDate = value; }
		}
	}

}
