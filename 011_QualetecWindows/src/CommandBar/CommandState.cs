/*
 * Groups the CommandBarItem objects added under one command name so that setting visibility,
 * enablement or text writes to every item, while reading asks only the item held in ActiveItem,
 * which callers must assign before any read.
 */
using System.Collections.Generic;
using System.Collections;

namespace Qualetec.Windows.CommandBar {
  public class CommandState {

    string commandName;
    ArrayList items = new ArrayList();
    CommandBarItem activeItem = null;

    public CommandState(string commandName) {
      this.commandName = commandName;
    }

    internal void AddItem(CommandBarItem item) {
      // Duplicates are not checked, so an item added twice stays listed after one RemoveItem.
      items.Add(item);
    }

    internal void RemoveItem(CommandBarItem item) {
      items.Remove(item);
    }

    internal CommandBarItem ActiveItem {
      get { return activeItem; }
      set {
        activeItem = value;
      }
    }

    internal IEnumerable Items {
      get { return items; }
    }

    public string CommandName {
      get {
        return commandName;
      }
    }

    public bool IsVisible {
      get {
        return ActiveItem.Visible;
      }
      set {
        // With no items, the setter has no effect.
        foreach (CommandBarItem item in items) {
          item.Visible = value;
        }
      }
    }

    public bool IsEnabled {
      get {
        return ActiveItem.Enabled;
      }
      set {
        foreach (CommandBarItem item in items) {
          item.Enabled = value;
        }
      }
    }

    public string Text {
      get {
        return ActiveItem.Text;
      }
      set {
        foreach (CommandBarItem item in items) {
          item.Text = value;
        }
      }
    }

  }
}
