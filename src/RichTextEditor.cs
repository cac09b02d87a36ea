using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace RichTextEditor
{
    /// <summary>
    /// Extends the RichTextBox control to allow formatting when SelectionChanged
    /// </summary>
    public partial class RichTextEditor : RichTextBox, INotifyPropertyChanged
    {
        /// <summary>
        /// Bindable IsBoldSelected Formatting Option State Checked
        /// </summary>
        private bool _isBoldSelected = false;

        /// <summary>
        /// Bindable IsItalic Formatting Option State Checked
        /// </summary>
        private bool _isItalicSelected = false;

        /// <summary>
        /// Bindable IsUnderlined Formatting Option State Checked
        /// </summary>
        private bool _isUnderlinedSelected = false;

        /// <summary>
        /// Used to determine whether to apply focus to the 
        /// editor or not after IsBoldSelected, IsItalicSelected or IsUnderlinedSelected have been executed.
        /// </summary>
        public bool GetsFocusAfterFormattingChange { get; set; }

        /// <summary>
        /// Bindable Selected Font Colour Hex Value
        /// </summary>
        private string _fontColourSelectedHexString;

        /// <summary>
        /// Bindable Selected Font Size
        /// </summary>
        private double _fontSizeSelected;

        /// <summary>
        /// Bindable Selected Font Family
        /// </summary>
        private FontFamily _fontFamilySelected;

        /// <summary>
        /// Class constructor override
        /// </summary>
        public RichTextEditor()
        {
            // Makes the control use the default RichTextBox template; without this, Silverlight
            // looks for a default style keyed to RichTextEditor and the control renders with no
            // template.
            this.DefaultStyleKey = typeof(RichTextBox);
            this.SelectionChanged += new RoutedEventHandler(RichTextEditor_SelectionChanged);
            // Focus is returned to the editor by default after every formatting setter; set false
            // to leave focus where the caller put it.
            this.GetsFocusAfterFormattingChange = true;
        }

        /// <summary>
        /// Reads the formatting of the new selection into the bindable properties and raises
        /// PropertyChanged for each, so bound toolbar toggles follow the text. A value that differs
        /// across the selection (DependencyProperty.UnsetValue) reads as not set.
        /// </summary>
        /// <param name="sender">The editor</param>
        /// <param name="e">The event arguments</param>
        private void RichTextEditor_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // The backing fields are written directly: the setters would reformat the text and move focus.
            this._isBoldSelected = FontWeights.Bold.Equals(this.Selection.GetPropertyValue(System.Windows.Documents.Inline.FontWeightProperty));
            this._isItalicSelected = FontStyles.Italic.Equals(this.Selection.GetPropertyValue(System.Windows.Documents.Inline.FontStyleProperty));

            TextDecorationCollection decorations = this.Selection.GetPropertyValue(System.Windows.Documents.Inline.TextDecorationsProperty) as TextDecorationCollection;
            this._isUnderlinedSelected = decorations != null && decorations.Any(d => d.Location == TextDecorationLocation.Underline);

            SolidColorBrush brush = this.Selection.GetPropertyValue(System.Windows.Documents.Inline.ForegroundProperty) as SolidColorBrush;
            this._fontColourSelectedHexString = brush != null ? brush.Color.ToString() : null;

            object fontSize = this.Selection.GetPropertyValue(System.Windows.Documents.Inline.FontSizeProperty);
            this._fontSizeSelected = fontSize is double ? (double)fontSize : 0;

            this._fontFamilySelected = this.Selection.GetPropertyValue(System.Windows.Documents.Inline.FontFamilyProperty) as FontFamily;

            this.NotifyPropertyChanged("IsBoldSelected");
            this.NotifyPropertyChanged("IsItalicSelected");
            this.NotifyPropertyChanged("IsUnderlinedSelected");
            this.NotifyPropertyChanged("FontColourSelectedHexString");
            this.NotifyPropertyChanged("FontSizeSelected");
            this.NotifyPropertyChanged("FontFamilySelected");
        }

        /// <summary>
        /// Bindable IsBoldSelected Property
        /// </summary>
        public bool IsBoldSelected
        {
            get { return this._isBoldSelected; }
            set
            {
                // Bold is applied when setting true wherever the selection starts (a Run, a paragraph
                // boundary or an empty paragraph); false sets the weight to Normal.
                if (value)
                {
                    this.Selection.ApplyPropertyValue(System.Windows.Documents.Inline.FontWeightProperty, FontWeights.Bold);
                }
                else
                {
                    this.Selection.ApplyPropertyValue(System.Windows.Documents.Inline.FontWeightProperty, FontWeights.Normal);
                }

                // The flag is stored after formatting is applied; no PropertyChanged is raised
                // here.
                this._isBoldSelected = value;

                if (this.GetsFocusAfterFormattingChange)
                    this.Focus();
            }

        }


        /// <summary>
        /// Bindable IsItalicSelected Property
        /// </summary>
        public bool IsItalicSelected
        {
            get { return this._isItalicSelected; }
            set
            {
                // Same rule as bold: false sets Normal style.
                if (value)
                    this.Selection.ApplyPropertyValue(System.Windows.Documents.Inline.FontStyleProperty, FontStyles.Italic);
                else
                    this.Selection.ApplyPropertyValue(System.Windows.Documents.Inline.FontStyleProperty, FontStyles.Normal);


                this._isItalicSelected = value;

                if (this.GetsFocusAfterFormattingChange)
                    this.Focus();
            }

        }


        /// <summary>
        /// Bindable IsUnderlinedSelected Property
        /// </summary>
        public bool IsUnderlinedSelected
        {
            get { return this._isUnderlinedSelected; }
            set
            {
                // Same rule as bold: false removes decorations.
                if (value)
                    this.Selection.ApplyPropertyValue(System.Windows.Documents.Inline.TextDecorationsProperty, TextDecorations.Underline);
                else
                    this.Selection.ApplyPropertyValue(System.Windows.Documents.Inline.TextDecorationsProperty, null);


                this._isUnderlinedSelected = value;

                if (this.GetsFocusAfterFormattingChange)
                    this.Focus();
            }
        }

        /// <summary>
        /// Bindable FontColourSelectedHexString Property
        /// </summary>
        public string FontColourSelectedHexString
        {
            get { return this._fontColourSelectedHexString; }
            set
            {
                // The string is passed to ApplyPropertyValue unchanged; no conversion to a Brush
                // happens here.
                this.Selection.ApplyPropertyValue(System.Windows.Documents.Inline.ForegroundProperty, value);
                this._fontColourSelectedHexString = value;

                if (this.GetsFocusAfterFormattingChange)
                    this.Focus();
            }
        }


        /// <summary>
        /// Bindable FontSizeSelected Property
        /// </summary>
        public double FontSizeSelected
        {
            get { return this._fontSizeSelected; }
            set
            {
                this.Selection.ApplyPropertyValue(System.Windows.Documents.Inline.FontSizeProperty, value);
                this._fontSizeSelected = value;

                if (this.GetsFocusAfterFormattingChange)
                    this.Focus();
            }
        }


        /// <summary>
        /// Bindable FontFamilySelected Property
        /// </summary>
        public FontFamily FontFamilySelected
        {
            get { return this._fontFamilySelected; }
            set
            {
                this.Selection.ApplyPropertyValue(System.Windows.Documents.Inline.FontFamilyProperty, value);
                this._fontFamilySelected = value;

                if (this.GetsFocusAfterFormattingChange)
                    this.Focus();
            }
        }

        /// <summary>
        /// Raise the INotifyPropertyChanged event
        /// </summary>
        /// <param name="propertyName">The property name to raise the event for</param>
        public void NotifyPropertyChanged(string propertyName)
        {
            // The event is null while nothing is subscribed, so raising it unchecked would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Event that is called when a property value changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
