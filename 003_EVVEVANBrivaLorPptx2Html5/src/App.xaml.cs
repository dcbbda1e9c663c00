namespace EVVEVAN.BrivaLor.Pptx2Html5
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;

    using EVVEVAN.BrivaLor.PowerPoint;
    using EVVEVAN.BrivaLor.Pptx2Html5.ViewModel;

    public partial class App
    {
        /// <summary>
        /// With no argument the program is stand-alone and opens the settings page. With a
        /// pptxconvert:// link another program started it: the conversion starts at once.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var viewModel = new MainWindowViewModel();
            Page page;
            if (e.Args.Length > 0 && e.Args[0].StartsWith(Consts.PROTOCOL_PPTX_CONVERT, StringComparison.OrdinalIgnoreCase))
            {
                viewModel.ReadLink(e.Args[0]);
                page = new ConversionView(viewModel);
                viewModel.ConvertPptx2Html5Command.Execute(null);
            }
            else
            {
                page = new ConfigurationView(viewModel);
            }

            // The pages reach their NavigationService through this window.
            var window = new NavigationWindow { ShowsNavigationUI = false };
            window.Navigate(page);
            window.Show();
        }
    }
}
