/*
 * Asks for a switch to another module, named by a ModuleType value, as an MvvmLight message.
 */
using System.Windows;
using ViewModels.Shared;

namespace ViewModels.Messages.Shared
{
    public class ChangeModuleMessage : GalaSoft.MvvmLight.Messaging.MessageBase {
        public Common.Enums.ModuleType ModuleType { get; }

        public ChangeModuleMessage(Common.Enums.ModuleType moduleType) {
            ModuleType = moduleType;
        }
    }
}
