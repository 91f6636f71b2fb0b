// Stand-in for the maker's application framework (Quasalia.Framework): the view model of a popup
// with a title, lines of text and an OK button whose press is published by ResultObservable.
using System;
using System.Reactive.Subjects;
using Quasalia.Framework.Core.Observability;

namespace Quasalia.Framework.Presentation.Controls
{
    public enum WarningDialogResult
    {
        OK,
        Ok = OK
    }

    public class WarningsDialogViewModel : ViewModelBase
    {
        private readonly Subject<WarningDialogResult> _result = new Subject<WarningDialogResult>();

        public WarningsDialogViewModel(WarningDialogResult buttons, params string[] messages)
        {
            Messages = messages;
            OkCommand = new ActionCommand(() => _result.OnNext(buttons));
        }

        public string Title
        {
            get { return GetDynamicValue<string>(); }
            set { SetDynamicValue(value); }
        }

        public string[] Messages { get; private set; }
        public ActionCommand OkCommand { get; private set; }

        public IObservable<WarningDialogResult> ResultObservable()
        {
            return _result;
        }

        public override void Dispose()
        {
            _result.OnCompleted();
            base.Dispose();
        }
    }
}
