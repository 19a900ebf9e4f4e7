/*
 * Generic base for the add and edit line item presenters. It holds the LineItemCommandInfo that
 * supplies the line type, action and supplier values the subclasses read, and requires each
 * subclass to bind product data into the line control. It sets the title after the base
 * initialises data and loads one line by the view's UniqueId for editing.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.LineItem;
using System;
using System.Linq;

namespace Qualetec.Windows.Presenter.LineItem
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;

    public abstract class LineItemPresenter<TView> : ModePresenter<TView> where TView : IModeView
    {
        #region Fields

        private LineItemCommandInfo commandInfo;

        #endregion

        #region Methods

        protected abstract void InitializeProductData();

        #endregion

        #region Ctors        

        public LineItemPresenter(TView view, LineItemCommandInfo commandInfo)
            : base(view)
        {
            this.commandInfo = commandInfo;
        }

        #endregion

        protected LineItemCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        #region Overrides/Virtual

        /// <summary>
        /// SetTitle runs after the base's data initialisation; each subclass overrides it to build
        /// its own title.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            SetTitle();
        }
        #endregion

        #region Private helpers

        protected LineItem GetLineItem()
        {
            // A failed lookup shows a warning; the first returned line, or null when there is
            // none, is returned.
            FindLineItemResponse response = Agent.LineItemService.FindLineItem(new FindLineItemRequest() { LineItemIds = new Guid[]{View.UniqueId}});

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load line item");
            }
            return response.LineItems.FirstOrDefault();
        }

        #endregion

        #region IDispoasable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The command info is released only on explicit disposal.
                this.commandInfo = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
