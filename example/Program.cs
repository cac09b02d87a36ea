using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Example
{
    /// <summary>
    /// Opens a window with a RichTextEditor under a toolbar whose toggles follow the selection's formatting
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            RichTextEditor.RichTextEditor editor = new RichTextEditor.RichTextEditor();

            ToolBar toolBar = new ToolBar();
            toolBar.Items.Add(Toggle("Bold", "IsBoldSelected", editor));
            toolBar.Items.Add(Toggle("Italic", "IsItalicSelected", editor));
            toolBar.Items.Add(Toggle("Underline", "IsUnderlinedSelected", editor));

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(toolBar, Dock.Top);
            panel.Children.Add(toolBar);
            panel.Children.Add(editor);

            new Application().Run(new Window { Title = "RichTextEditor example", Width = 600, Height = 400, Content = panel });
        }

        /// <summary>
        /// A toggle button bound two-way to one of the editor's formatting properties
        /// </summary>
        private static ToggleButton Toggle(string label, string propertyName, RichTextEditor.RichTextEditor editor)
        {
            ToggleButton button = new ToggleButton { Content = label };
            button.SetBinding(ToggleButton.IsCheckedProperty, new Binding(propertyName) { Source = editor, Mode = BindingMode.TwoWay });
            return button;
        }
    }
}
