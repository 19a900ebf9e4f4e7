namespace Qualetec.Windows.Desktop.Controls.Vehicle
{
    partial class MakeComboControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        private System.Windows.Forms.ContextMenu ctxMenu;
        private System.Windows.Forms.MenuItem tsAdd;
        private System.Windows.Forms.MenuItem tsEdit;
    }
}
