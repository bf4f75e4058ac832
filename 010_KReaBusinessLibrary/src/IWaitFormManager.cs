/*
 * Shows, drives and closes a wait form; SendCommand accepts any enum, such as WaitFormCommand,
 * plus an argument.
 */
using System;

namespace KReaBusinessLibrary
{
    public interface IWaitFormManager
    {
        bool IsSplashFormVisible { get; }

        void ShowWaitForm();
        void SendCommand(Enum cmd, object arg);
        void CloseWaitForm();
    }

    public enum WaitFormCommand
    {
        Init = 0,
        UpdateCalculationOutput
    }
}
