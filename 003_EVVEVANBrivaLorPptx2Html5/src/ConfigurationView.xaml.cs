/*
 * A navigable WPF view where the user picks a source (a single .pptx file or a folder, depending
 * on the view model's conversion type) and a destination folder, writing each choice into the
 * shared MainWindowViewModel. Its Convert button moves to a conversion view that shares the same
 * data context and then runs the view model's conversion command.
 */
namespace EVVEVAN.BrivaLor.Pptx2Html5
{
    using System.Windows;
    using System.Windows.Controls;

    using EVVEVAN.BrivaLor.Pptx2Html5.ViewModel;

    using Forms = System.Windows.Forms;

    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView
    {
        /// <summary>
        /// Created on the first Convert click and reused afterwards, so later conversions navigate
        /// to the same instance.
        /// </summary>
        private ConversionView conversionView;

        public ConfigurationView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before the data
        /// context is assigned.
        /// </summary>
        public ConfigurationView(object dataContext)
            : this()
        {
            this.DataContext = dataContext;
        }

        /// <summary>
        /// The cast throws if DataContext holds any other type.
        /// </summary>
        private MainWindowViewModel ViewModel
        {
            get
            {
                return (MainWindowViewModel)this.DataContext;
            }
        }

        private void btnConvert_Click(object sender, RoutedEventArgs e)
        {
            if (this.conversionView == null)
                this.conversionView = new ConversionView(this.DataContext);

            this.NavigationService.Navigate(this.conversionView);
            
            this.ViewModel.ConvertPptx2Html5Command.Execute(null);
        }

        private void btnSource_Click(object sender, RoutedEventArgs e)
        {
            // Every conversion type other than SingleFile takes the folder branch.
            if (this.ViewModel.ConversionType == ConversionTypeEnum.SingleFile)
            {
                var dialog = new Microsoft.Win32.OpenFileDialog
                                 {
                                     Filter = "PowerPoint Presentations (*.pptx)|*.pptx", 
                                     FilterIndex = 1, 
                                     Multiselect = false
                                 };

                var userClickedOk = dialog.ShowDialog();

                // ShowDialog returns a nullable bool, so both null and false count as cancel and
                // leave SourceFile unchanged.
                if (userClickedOk == true)
                {
                    this.ViewModel.SourceFile = dialog.FileName;
                }
            }
            else
            {
                // FolderBrowserDialog is a Windows Forms component that implements IDisposable,
                // hence the using block.
                using (var dialog = new Forms.FolderBrowserDialog())
                {
                    var result = dialog.ShowDialog();

                    if (result == Forms.DialogResult.OK)
                    {
                        this.ViewModel.SourceDirectory = dialog.SelectedPath;
                    }
                }
            }
        }

        private void btnDestination_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new Forms.FolderBrowserDialog())
            {
                var result = dialog.ShowDialog();

                // Cancelling keeps the current destination.
                if (result == Forms.DialogResult.OK)
                {
                    this.ViewModel.DestinationDirectory = dialog.SelectedPath;
                }
            }
        }
    }
}
