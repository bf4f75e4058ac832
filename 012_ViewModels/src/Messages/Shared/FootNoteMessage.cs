/*
 * Carries a foot note text together with its FootNoteType as an immutable MvvmLight message.
 */
using Common.Enums;
using System;
using System.Linq;

/// <summary>  
/// Inherit from MessageBase
/// </summary>  
namespace ViewModels.Messages.Shared {
  public class FootNoteMessage : GalaSoft.MvvmLight.Messaging.MessageBase {

    public string FootNote { get; }
    public FootNoteType Type { get; }

    public FootNoteMessage(string footNote, FootNoteType type) {
      FootNote = footNote;
      Type = type;
    }
  }
}
