/*
 * Extends the WPF checkbox column so that the display and editing elements of each cell can also
 * get IsEnabled and Visibility bindings set on the column. The two binding properties are plain
 * fields, read only when an element is generated. Each generate method builds the element with the
 * base class, then attaches each supplied binding only where that property has no local binding
 * yet.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belnolia.Client.Controls
{
    public class BelnoliaDataGridCheckBoxColumn : DataGridCheckBoxColumn
    {
        /// <summary>
        /// One BindingBase instance is applied to every generated element, and each element
        /// resolves it against its own DataContext.
        /// </summary>
        private BindingBase enabledBinding;
        public BindingBase EnabledBinding
        {
            get { return enabledBinding; }
            // This is a plain field, not a dependency property, so a change here reaches only
            // elements generated afterwards.
            set { enabledBinding = value; }
        }
        private BindingBase visibilityBinding;
        public BindingBase VisibilityBinding
        {
            get { return visibilityBinding; }
            set { visibilityBinding = value; }
        }
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var element = base.GenerateElement(cell, dataItem);
            if (EnabledBinding != null)
            {
                // The null check keeps an IsEnabled binding already set locally on the element
                // from being replaced.
                if (System.Windows.Data.BindingOperations.GetBinding(element, System.Windows.UIElement.IsEnabledProperty) == null)
                {
                    System.Windows.Data.BindingOperations.SetBinding(element, System.Windows.UIElement.IsEnabledProperty, EnabledBinding);
                }
            }
            if (VisibilityBinding != null)
            {
                if (System.Windows.Data.BindingOperations.GetBinding(element, System.Windows.UIElement.VisibilityProperty) == null)
                {
                    System.Windows.Data.BindingOperations.SetBinding(element, System.Windows.UIElement.VisibilityProperty, VisibilityBinding);
                }
            }
            return element;
        }
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // This repeats the display-element steps, so a cell keeps its enabled and visibility
            // bindings while it is being edited.
            var element = base.GenerateEditingElement(cell, dataItem);
            if (EnabledBinding != null)
            {
                if (System.Windows.Data.BindingOperations.GetBinding(element, System.Windows.UIElement.IsEnabledProperty) == null)
                {
                    System.Windows.Data.BindingOperations.SetBinding(element, System.Windows.UIElement.IsEnabledProperty, EnabledBinding);
                }
            }
            if (VisibilityBinding != null)
            {
                if (System.Windows.Data.BindingOperations.GetBinding(element, System.Windows.UIElement.VisibilityProperty) == null)
                {
                    System.Windows.Data.BindingOperations.SetBinding(element, System.Windows.UIElement.VisibilityProperty, VisibilityBinding);
                }
            }
            return element;
        }
    }
}
