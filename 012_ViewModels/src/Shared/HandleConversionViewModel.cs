/*
 * Base for view models that join messaging under a register token. Setting or registering a token
 * stores it and, unless the token is None or no messenger exists, calls the overridable
 * ConnectToMessenger hook, which does nothing at this level.
 */
using Common;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Shared
{
    public abstract class HandleConversionViewModel<TScenario> : HandleDataViewModel<TScenario>
        where TScenario : class, Business.Shared.IScenario
    {
        public HandleConversionViewModel(IMessenger messenger = null, RegisterToken registerToken = RegisterToken.None) : base(messenger, registerToken)
        {
            SetToken(registerToken);
        }

        public void SetToken(RegisterToken token)
        {
            Token = token;

            if (Token == RegisterToken.None || this.Messenger == null) return;
            ConnectToMessenger();
        }

        public override void ConnectToMessenger()
        {
        }

        public override void Register(RegisterToken token)
        {
            base.Register(token);
            SetToken(token);
        }

    }
}
