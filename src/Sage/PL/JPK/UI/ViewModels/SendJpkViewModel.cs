/*
 * Presents the list of JPK files ready to send, along with a command that reloads it. The
 * constructor stores its services, builds RefreshCommand over the private Refresh method and calls
 * Refresh once, so Files is filled before any view reads it. The nested Command class adapts a
 * plain Action to ICommand for that purpose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Sage.PL.EDK.Activation;
using Sage.PL.JPK.Data;
using Sage.PL.JPK.Model.Domain;

namespace Sage.PL.JPK.UI.ViewModels
{
    /// <summary>
    /// The send screen: the JPK files ready to send.
    /// </summary>
    public class SendJpkViewModel
    {
        private readonly JpkFileRepository fileRepository;
        private readonly SendManager sendManager;
        private readonly JpkSettingsService settingsService;
        private readonly CanExecuteService canExecuteService;
        private readonly EdkActivation edkActivation;

        public SendJpkViewModel(JpkFileRepository fileRepository, SendManager sendManager, JpkSettingsService settingsService,
            CanExecuteService canExecuteService, EdkActivation edkActivation)
        {
            this.fileRepository = fileRepository;
            this.sendManager = sendManager;
            this.settingsService = settingsService;
            this.canExecuteService = canExecuteService;
            this.edkActivation = edkActivation;
            RefreshCommand = new Command(Refresh);
            Refresh();
        }

        public IList<string> Files { get; private set; }

        /// <summary>
        /// Reloads the files from the repository.
        /// </summary>
        public ICommand RefreshCommand { get; }

        private void Refresh()
        {
            // Files takes the list exactly as the repository returns it, replacing the previous
            // list.
            Files = fileRepository.GetFiles();
        }

        private sealed class Command : ICommand
        {
            private readonly Action run;

            public Command(Action run)
            {
                this.run = run;
            }

            public event EventHandler CanExecuteChanged
            {
                // Handlers are discarded, so CanExecuteChanged never fires. Since CanExecute is
                // fixed at true, there is no state change to report.
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                // Runs the wrapped action and ignores the parameter.
                run();
            }
        }
    }
}
