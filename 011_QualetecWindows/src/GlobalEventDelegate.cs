/*
 * Handler delegates for item execution: one takes a Guid, one a typed argument.
 */
using System;
using Qualetec.Windows.Args;
using System.Windows.Forms;

public delegate void ExecuteItemHandler(Guid id);

public delegate void ExecuteItemHandler<T>(T args);
