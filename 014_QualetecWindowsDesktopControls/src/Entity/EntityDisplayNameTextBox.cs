/*
 * A read-only text box whose text follows EntityId: an empty id clears the text at once, and any
 * other id is passed to the controller built in the constructor, which is given this box.
 * EntityType is a plain setting that this class never reads itself.
 */
using System;
using System.ComponentModel;
using Qualetec.Windows.Controls.Editor;
using Qualetec.Windows.Desktop.Controls.Entity.Controllers;

namespace Qualetec.Windows.Desktop.Controls.Entity
{
    /// <summary>
    /// Shows, read-only, the name of the customer or supplier whose id EntityId is set to.
    /// </summary>
    public class EntityDisplayNameTextBox : QualetecTextBox
    {
        private readonly EntityDisplayNameTextBoxController _controller;
        private Guid _entityId;

        public EntityDisplayNameTextBox()
        {
            ReadOnly = true;
            _controller = new EntityDisplayNameTextBoxController(this);
        }

        public TordeMex.EntityType EntityType { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid EntityId
        {
            get { return _entityId; }
            set
            {
                _entityId = value;
                // The id is stored before this check, so the controller can read the new value.
                if (value == Guid.Empty)
                    Text = string.Empty;
                else
                    _controller.InitializeData();
            }
        }
    }
}
