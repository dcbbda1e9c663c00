/*
 * A WPF page for a running conversion, bound to a MainWindowViewModel through its DataContext. The
 * back button either runs the back command and returns to the configuration page, or shuts the
 * application down, first marking a started conversion as aborted by the user.
 */
using System.Windows;
using System.Windows.Controls;
using EVVEVAN.BrivaLor.Pptx2Html5.ViewModel;
using EVVEVAN.BrivaLor.PowerPoint;

namespace EVVEVAN.BrivaLor.Pptx2Html5
{
    public partial class ConversionView : Page
    {
        public ConversionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before the
        /// DataContext is assigned.
        /// </summary>
        public ConversionView(object dataContext) : this()
        {
            DataContext = dataContext;
        }

        private MainWindowViewModel ViewModel
        {
            // A hard cast, so a DataContext of any other type throws InvalidCastException.
            get { return (MainWindowViewModel) DataContext; }
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.IsStandAlone)
                Back();
            else
                if (ViewModel.CanBack)
                {
                    // Only a started conversion is marked aborted before shutdown; any other
                    // status stays as it is.
                    if (ViewModel.ConversionStatus == ConversionStatus.STARTED)
                        ViewModel.ConversionStatus = ConversionStatus.ABORTED_BY_USER;
                    Application.Current.Shutdown();
                }
        }

        private void stopButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.StopConversionCommand.Execute(null);
        }

        private void Back()
        {
            ViewModel.BackCommand.Execute(null);
            // The new page gets the same DataContext, so both pages share one view model.
            NavigationService.Navigate(new ConfigurationView(DataContext));
        }
    }
}
