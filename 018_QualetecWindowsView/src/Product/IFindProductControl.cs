/*
 * The product search criteria control offers optional filters, Search and Clear events and a
 * search button. It also takes write-only flags that enable search or show the supplier item
 * number, and has a method that sets the initial focus.
 */
using System;
using System.Windows.Forms;

namespace Qualetec.Windows.View.Product {
  public interface IFindProductControl {
    event EventHandler Search;
    event EventHandler Clear;
    Guid? CategoryId { get; set; }
    string SupplierItemNumber { get; set; }
    String ProductCode { get; set; }
    String ProductName { get; set; }
    String SupplierName { get; set; }
    System.Nullable<int> ProductTypeId { get; set; }
    IButtonControl SearchButton { get; }
    bool AllowSearch { set; }
    bool ShowSupplierItemNumber { set; }
    void SetInitialFocus();
  }
}
