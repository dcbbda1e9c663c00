namespace EVVEVAN.BrivaLor.Pptx2Html5.ViewModel
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// ICommand comes from System.dll, so the view model needs no WPF assembly.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action execute;

        public RelayCommand(Action execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            this.execute();
        }
    }
}
