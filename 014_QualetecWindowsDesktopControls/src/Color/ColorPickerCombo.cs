/*
 * Lets the user pick one of a fixed set of named colors from an owner-drawn drop-down list, where
 * each entry shows a small swatch next to its name. The constructor hooks the draw handler, and
 * AddStandardColors fills the items with ColorInfo entries sorted by name. The painting code and
 * the typed selection properties cast every item to ColorInfo, so only ColorInfo objects may be
 * added. Selection can be read or set as the item, its text or its color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Qualetec.Windows.Desktop.Controls.Color
{
    using Color = System.Drawing.Color;

    public class ColorPickerCombo : ComboBox
    {
        /// <summary>
        /// Pairs a display name with the color it stands for; the same color may appear under two
        /// names, as Gray and Grey do.
        /// </summary>
        public class ColorInfo
        {
            public string Text { get; set; }

            public Color Color { get; set; }

            public ColorInfo(string text, Color color)
            {
                Text = text;
                Color = color;
            }
        }

        public EventHandler ColorChanged;


        public ColorPickerCombo()
        {
            // DropDownList stops free typing, so the selection is always one of the items or
            // nothing; OwnerDrawFixed makes every item the same height and routes its painting to
            // OnDrawItem.
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DrawItem += OnDrawItem;
        }

        /// <summary>
        /// Clears the items before adding, so calling this twice leaves one copy of each color
        /// rather than duplicates.
        /// </summary>
        public void AddStandardColors()
        {
            base.Items.Clear();
            var list = GetStandarColors();
            foreach (var color in list)
            {
                base.Items.Add(color);
            }
        }
        protected void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to paint, such as an empty selection box, so
            // nothing is drawn then.
            if (e.Index >= 0)
            {
                var colorInfo = (ColorInfo)base.Items[e.Index];

                e.DrawBackground();

                // The swatch is inset 2 pixels from the item's top-left and is 18 pixels wide; for
                // an item 17 pixels high its height is 17 - 5 = 12.
                var rect = new Rectangle();
                rect.X = e.Bounds.X + 2;
                rect.Y = e.Bounds.Y + 2;
                rect.Width = 18;
                rect.Height = e.Bounds.Height - 5;

                using (var fillBrush = new SolidBrush(colorInfo.Color))
                    e.Graphics.FillRectangle(fillBrush, rect);
                // The outline keeps light colors such as White or Cream visible against the
                // background.
                e.Graphics.DrawRectangle(SystemPens.WindowText, rect);

                Brush textBrush;
                // Selected rows use the highlight text color so the name stays readable on the
                // highlight background painted by DrawBackground.
                if ((e.State & DrawItemState.Selected) != 0)
                    textBrush = SystemBrushes.HighlightText;
                else
                    textBrush = SystemBrushes.WindowText;

                // The text starts 2 pixels right of the swatch and is centred vertically; with
                // Bounds.X 0, a 17-pixel row and a 13-pixel font it is drawn at x 0 + 2 + 18 + 2 =
                // 22, y (17 - 13) / 2 = 2.
                e.Graphics.DrawString(colorInfo.Text, Font, textBrush,
                    e.Bounds.X + rect.X + rect.Width + 2, e.Bounds.Y + (e.Bounds.Height - Font.Height) / 2);

                if ((e.State & DrawItemState.NoFocusRect) == 0)
                    e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Hides the base property to return the item already cast to ColorInfo; it is null when
        /// nothing is selected.
        /// </summary>
        public new ColorInfo SelectedItem
        {
            get
            {
                return (ColorInfo)base.SelectedItem;
            }
            set
            {
                base.SelectedItem = value;
            }
        }

        /// <summary>
        /// Reading gives an empty string when nothing is selected; writing selects the first item
        /// whose name matches exactly and leaves the selection unchanged if none does.
        /// </summary>
        public string SelectedText
        {
            get
            {
                if (this.SelectedIndex >= 0)
                    return this.SelectedItem.Text;
                return string.Empty;
            }
            set
            {
                for (var i = 0; i < base.Items.Count; i++)
                {
                    if (((ColorInfo)base.Items[i]).Text == value)
                    {
                        this.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reading gives White when nothing is selected, so an empty selection cannot be told apart
        /// from a selected White entry. Writing selects the first item with an equal Color, so
        /// Color.Gray picks "Gray", which sorts before "Grey".
        /// </summary>
        public Color SelectedValue
        {
            get
            {
                if (this.SelectedIndex >= 0)
                {
                    return this.SelectedItem.Color;
                }
                return System.Drawing.Color.White;
            }
            set
            {
                for (int i = 0; i < base.Items.Count; i++)
                {
                    if (((ColorInfo)base.Items[i]).Color == value)
                    {
                        this.SelectedIndex = i;
                        // Raised only when a match is found; an unmatched color changes nothing
                        // and raises nothing.
                        OnSelectedValueChanged(EventArgs.Empty);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The names are sorted with OrderBy, which is deferred, so sorting happens when
        /// AddStandardColors enumerates the result; "Golden Rod" lands after "Gold" and "Cream"
        /// shows LightYellow.
        /// </summary>
        private IOrderedEnumerable<ColorInfo> GetStandarColors()
        {
            return new List<ColorInfo>
				{
					new ColorInfo("Black", System.Drawing.Color.Black),
                    new ColorInfo("Blue", System.Drawing.Color.Blue),
                    new ColorInfo("Brown", System.Drawing.Color.Brown),
                    new ColorInfo("Lime", System.Drawing.Color.Lime),
                    new ColorInfo("Cream", System.Drawing.Color.LightYellow),
                    new ColorInfo("Cyan", System.Drawing.Color.Cyan),                   
					new ColorInfo("Red", System.Drawing.Color.Red),
                    new ColorInfo("Fuchsia", System.Drawing.Color.Fuchsia),
                    new ColorInfo("Pink", System.Drawing.Color.Pink),
                    new ColorInfo("Yellow", System.Drawing.Color.Yellow),
                    new ColorInfo("White", System.Drawing.Color.White),
                    new ColorInfo("Navy", System.Drawing.Color.Navy),
                    new ColorInfo("Green", System.Drawing.Color.Green),                    
                    new ColorInfo("Teal", System.Drawing.Color.Teal),
                    new ColorInfo("Maroon", System.Drawing.Color.Maroon),
                    new ColorInfo("Purple", System.Drawing.Color.Purple),
                    new ColorInfo("Olive", System.Drawing.Color.Olive),
                    new ColorInfo("Orange", System.Drawing.Color.Orange),
                    new ColorInfo("Gray", System.Drawing.Color.Gray),
                    new ColorInfo("Grey", System.Drawing.Color.Gray),
                    new ColorInfo("Silver", System.Drawing.Color.Silver),
                    new ColorInfo("Gold", System.Drawing.Color.Gold),
                    new ColorInfo("Golden Rod", System.Drawing.Color.Goldenrod)
                }.OrderBy(c => c.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handler wired in the constructor before the base class releases the
                // control.
                this.DrawItem -= OnDrawItem;
            }
            base.Dispose(disposing);
        }
    }
}
