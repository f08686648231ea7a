/*
 * Wraps the asynchronous gamer-services message box in a small state machine, so save and load
 * prompts can be shown without blocking the game loop. A MessageBox method opens a prompt and
 * moves state to WaitResult. Update, called repeatedly, polls the async result; once it has
 * finished, Update stores the chosen button index and moves to GotResult. GetReply then hands that
 * index out once and returns to None. All prompts share the same result, choice and state fields,
 * so only one prompt is tracked at a time, and a new prompt opened before GetReply replaces any
 * unread reply.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;

namespace SelteRa
{
    public class SaveLoadMessage
    {
        /// <summary>
        /// None means no prompt is outstanding or its reply was already taken. WaitResult means a
        /// box is open and result is pending. GotResult means replyChoice holds an unread answer.
        /// </summary>
        public enum States
        {
            None,
            WaitResult,
            GotResult,
        }

        private States state;
        /// <summary>
        /// Handle returned by BeginShowMessageBox. Update reads it only while state is WaitResult,
        /// and every path that enters that state assigns it first.
        /// </summary>
        private IAsyncResult result;
        /// <summary>
        /// Zero-based index into the button array of the last prompt, or -1 when the box closed
        /// without a button being chosen.
        /// </summary>
        private int replyChoice;

        /// <summary>
        /// Returns true only if the box was actually opened. It returns false without touching
        /// state when the Guide is already showing something or BeginShowMessageBox throws, so the
        /// caller can try again on a later frame. Reply 0 is Sign In and 1 is continuing with
        /// autosave disabled.
        /// </summary>
        public bool MessageBoxNoSignIn()
        {
            if (!Guide.IsVisible)
            {
                try
                {
                    // The box is shown for the player index held in SaveLoad.IndexSignIn. The 0
                    // argument puts focus on the first button, and no callback is passed because
                    // Update polls for completion instead.
                    result = Guide.BeginShowMessageBox(Program.Game.SaveLoad.IndexSignIn, "Gamer Profile",
                        "You must sign in to a gamer profile to save game progress.", new string[] { "Sign In", "Continue with autosave disabled" }, 
                        0, MessageBoxIcon.Alert, null, null);
                    // Set only after the call succeeds, so a thrown exception leaves state as it
                    // was.
                    state = States.WaitResult;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Same pattern as MessageBoxNoSignIn but with three buttons: 0 selects a device, 1
        /// continues, 2 continues with autosave disabled.
        /// </summary>
        public bool MessageBoxNoStorageDevice()
        {
            if (!Guide.IsVisible)
            {
                try
                {
                    result = Guide.BeginShowMessageBox(Program.Game.SaveLoad.IndexSignIn, "Storage Device",
                        "You have not selected a storage device.\n\nA storage device is required to save game progress.", 
                        new string[] { "Select storage device", "Continue", "Continue with autosave disabled" },
                        0, MessageBoxIcon.Alert, null, null);
                    state = States.WaitResult;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Only one button, so a completed reply is either 0 or -1.
        /// </summary>
        public bool MessageBoxSignInChange()
        {
            if (!Guide.IsVisible)
            {
                try
                {
                    result = Guide.BeginShowMessageBox(Program.Game.SaveLoad.IndexSignIn, "Gamer Profile Change",
                        "You signed out from or changed your gamer profile.\n\nYou will now be returned to the title screen.", 
                        new string[] { "Continue" },
                        0, MessageBoxIcon.Alert, null, null);
                    state = States.WaitResult;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replies are 0 for retry and 1 for continue.
        /// </summary>
        public bool MessageBoxCorruptGame()
        {
            if (!Guide.IsVisible)
            {
                try
                {
                    result = Guide.BeginShowMessageBox(Program.Game.SaveLoad.IndexSignIn, "Corrupt Game",
                        "The saved game data is corrupted and cannot be loaded.\n\nYou can attempt a retry, or continue without loading your saved game.", 
                        new string[] { "Retry", "Continue" },
                        0, MessageBoxIcon.Error, null, null);
                    state = States.WaitResult;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// deviceRemoved only picks the message text; the buttons stay 0 retry and 1 continue in
        /// both cases.
        /// </summary>
        public bool MessageBoxLoadError(bool deviceRemoved)
        {
            if (!Guide.IsVisible)
            {
                try
                {
                    result = Guide.BeginShowMessageBox(Program.Game.SaveLoad.IndexSignIn, "Load Error",
                        deviceRemoved ? "An error occurred while loading game progress.\n\nThe storage device has been removed. Please re-insert the storage device and retry." : 
                        "An error occurred while loading game progress.\nPlease ensure any storage devices are connected correctly.\n\nYou can attempt a retry, or continue without loading your saved game.", 
                        new string[] { "Retry", "Continue" },
                        0, MessageBoxIcon.Error, null, null);
                    state = States.WaitResult;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Like MessageBoxLoadError, plus a third button, index 2, for continuing with autosave
        /// disabled.
        /// </summary>
        public bool MessageBoxSaveError(bool deviceRemoved)
        {
            if (!Guide.IsVisible)
            {
                try
                {
                    result = Guide.BeginShowMessageBox(Program.Game.SaveLoad.IndexSignIn, "Save Error",
                        deviceRemoved ? "An error occurred while saving game progress.\n\nThe storage device has been removed. Please re-insert the storage device and retry." : 
                        "An error occurred while saving game progress.\nPlease ensure any storage devices are connected correctly.\n\nYou can attempt a retry, or continue without saving your game.",
                        new string[] { "Retry", "Continue", "Continue with autosave disabled" },
                        0, MessageBoxIcon.Error, null, null);
                    state = States.WaitResult;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Call every frame while a prompt may be open. It does nothing unless state is WaitResult,
        /// and it only ends the async call once IsCompleted is true, so EndShowMessageBox is given
        /// a finished operation and does not wait.
        /// </summary>
        public void Update()
        {
            if (state == States.WaitResult)
            {
                if (result.IsCompleted)
                {
                    int? temp = Microsoft.Xna.Framework.GamerServices.Guide.EndShowMessageBox(result);
                    // A null result from EndShowMessageBox becomes -1, so callers can tell a
                    // dismissed box apart from button 0.
                    replyChoice = temp == null ? -1 : (int)temp;
                    state = States.GotResult;
                }
            }
        }

        /// <summary>
        /// Yields a reply at most once: a true return resets state to None, so an immediate second
        /// call returns false. On false, choice is set to 0, which is also a valid button index, so
        /// callers must check the return value before using choice.
        /// </summary>
        public bool GetReply(out int choice)
        {
            if (state == States.GotResult)
            {
                choice = replyChoice;
                state = States.None;
                return true;
            }
            choice = 0;
            return false;
        }
    }
}
