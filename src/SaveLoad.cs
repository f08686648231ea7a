/*
 * Drives loading and saving of one save file through a state machine that advances once per call
 * to Update, with player sign-in, storage device selection and a message box for each failure.
 * LoadGame and SaveGame set the starting state and mark progress InProgress. Update then steps
 * through the sign-in, device and file states, and the caller polls LoadGameComplete or
 * SaveGameComplete, which report true once and then reset the progress. File reads and writes run
 * on a background thread that fills loadError or saveError and tempsaveloadData, and the Loading
 * and Saving states read those only after that thread has ended. Sign-outs raised by the gamer
 * services event are queued and later matched against the signed-in player index.
 */
#region Using declarations
using System;

using System.Collections.Generic;
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace SelteRa
{
    /// <summary>
    /// <para>Implements SaveLoad.</para>
    /// </summary>
    public class SaveLoad
    {
        /// <summary>
        /// Holds the player index from one sign-out event so that HasPlayerSignedOut can compare it
        /// with indexSignIn later.
        /// </summary>
        private class SignOut
        {
            private PlayerIndex playerIndex;

            public PlayerIndex PlayerIndex
            {
                get { return playerIndex; }
            }

            public SignOut(PlayerIndex playerIndex)
            {
                this.playerIndex = playerIndex;
            }
        }

        /// <summary>
        /// Tells the StorageDevice state whether a chosen device leads into Load or Save, because
        /// both operations share the sign-in and device states.
        /// </summary>
        private enum Type : int
        {
            Save,
            Load,
        }

        private enum Error : int
        {
            None,
            FileDoesNotExist,
            LoadSaveError,
            DeviceRemoved,
            Corrupt,
        }

        /// <summary>
        /// Completion flag polled by the caller: None means idle, and the Complete methods turn
        /// Complete back into None so each finish is reported only once.
        /// </summary>
        private enum Progress : int
        {
            None,
            InProgress,
            Complete,
        }

        /// <summary>
        /// Steps of the Update machine. Each Message state stays put until its box is shown, then
        /// moves to its Reply state, which waits for the player's answer.
        /// </summary>
        private enum States : int
        {
            None,
            ShowSignIn,
            SignIn,
            SignInMessage,
            SignInMessageReply,
            ShowStorageDevice,
            StorageDevice,
            StorageDeviceMessage,
            StorageDeviceMessageReply,
            Load,
            Loading,
            Save,
            Saving,
            SignOutMessage,
            SignOutMessageReply,
            LoadErrorMessage,
            LoadErrorMessageReply,
            SaveErrorMessage,
            SaveErrorMessageReply,
            CorruptGameMessage,
            CorruptGameMessageReply,
        }

        private const int ThreadDelay = 2;
        /// <summary>
        /// Gamertags longer than this are not returned by GetPlayerName.
        /// </summary>
        private const int MaxGamertagLength = 20;

        /// <summary>
        /// Live save data. A load replaces it only when it finishes with no error, and a save
        /// starts from it.
        /// </summary>
        private SaveLoadData.Data saveloadData;
        /// <summary>
        /// Hand-off buffer shared with the worker thread: the load thread writes into it and the
        /// save thread serializes from it.
        /// </summary>
        private SaveLoadData.Data tempsaveloadData;
        /// <summary>
        /// Raised in the Load and Save states and cleared in Loading or Saving once the worker
        /// thread is no longer alive.
        /// </summary>
        private bool saving;
        /// <summary>
        /// When set, a load ends as soon as a device is chosen, without reading the file.
        /// </summary>
        private bool skipAutoLoad;

        public bool Saving
        {
            get { return saving; }
        }

        /// <summary>
        /// Whether auto load is enabled.
        /// </summary>
        public bool SkipAutoLoad
        {
            get { return skipAutoLoad; }
            set { skipAutoLoad = value; }
        }

        /// <summary>
        /// Checks skip auto load value.
        /// </summary>
        public void CheckSkipAutoLoad()
        {
            ActionInput actionInput = Program.Game.ActionInput;
            // All three skip buttons must be held on player one's controller at the same time.
            // This method only ever sets the flag; only the SkipAutoLoad setter clears it.
            if (actionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.SkipAutoLoadButton1) &&
                actionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.SkipAutoLoadButton2) &&
                actionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.SkipAutoLoadButton3))
            {
                skipAutoLoad = true;
            }
        }

        /// <summary>
        /// Blocks the calling thread until the container is open. It is called from the load and
        /// save worker threads and from DeleteData on the Update thread.
        /// </summary>
        private static Microsoft.Xna.Framework.Storage.StorageContainer OpenContainer(Microsoft.Xna.Framework.Storage.StorageDevice storageDevice, string saveGameName)
        {
            IAsyncResult result = storageDevice.BeginOpenContainer(saveGameName, null, null);

            result.AsyncWaitHandle.WaitOne();

            Microsoft.Xna.Framework.Storage.StorageContainer container = storageDevice.EndOpenContainer(result);

            // Closes the wait handle only after EndOpenContainer has taken the container from the
            // result.
            result.AsyncWaitHandle.Close();

            return container;
        }

        private void LoadDataASync()
        {
            // The worker reports only through loadError and tempsaveloadData, which the Loading
            // state reads once the thread has ended.
            saveloadThread = new System.Threading.Thread(delegate()
            {
                // Asks for the worker to run on processor 1.
                saveloadThread.SetProcessorAffinity(1);

                loadError = LoadData(out tempsaveloadData);

                // Clearing the field is the worker's last step.
                saveloadThread = null;
            });
            saveloadThread.Name = "LoadDataASync Thread";
            // A background thread, so a load or save still running when the game exits does not
            // hold the process open.
            saveloadThread.IsBackground = true;
            saveloadThread.Start();
        }

        private void SaveDataASync()
        {
            // Mirrors LoadDataASync, but the worker serializes tempsaveloadData and reports
            // through saveError, which the Saving state reads.
            saveloadThread = new System.Threading.Thread(delegate()
            {
                saveloadThread.SetProcessorAffinity(1);

                saveError = SaveData(tempsaveloadData);

                saveloadThread = null;
            });
            saveloadThread.Name = "SaveDataASync Thread";
            // A background thread, so a load or save still running when the game exits does not
            // hold the process open.
            saveloadThread.IsBackground = true;
            saveloadThread.Start();
        }

        /// <summary>
        /// Always hands back data through outData: defaults from Reset unless a file was read and
        /// passed its Corrupt check. The returned error says which case happened. For example, a
        /// missing file gives FileDoesNotExist with reset data, and the Loading state treats that
        /// as a fresh start rather than a failure.
        /// </summary>
        private SaveLoad.Error LoadData(out SaveLoadData.Data outData)
        {
            SaveLoad.Error error = SaveLoad.Error.None;
            SaveLoadData.Data data = new SaveLoadData.Data();
            data.Reset();
            // A missing or disconnected device is forgotten here, so the next Save state sends the
            // flow back to the storage selector.
            if (device != null && device.IsConnected)
            {
                Microsoft.Xna.Framework.Storage.StorageContainer saveloadContainer;
                try
                {
                    saveloadContainer = OpenContainer(device, "CyroriaHeli");
                }
                catch
                {
                    // If the container cannot be opened, the method returns at once with reset
                    // data and LoadSaveError; there is no container to dispose.
                    outData = data;
                    return SaveLoad.Error.LoadSaveError;
                }

                string filename = SaveLoadData.SaveFilename();
                if (saveloadContainer.FileExists(filename))
                {
                    System.IO.Stream fileStream = null;
                    try
                    {
                        fileStream = saveloadContainer.OpenFile(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(SaveLoadData.Data));
                        data = (SaveLoadData.Data)ser.Deserialize(fileStream);

                        // Data that deserializes but fails its own Corrupt check is reset before
                        // return, so the caller gets defaults along with the Corrupt error.
                        if (data.Corrupt())
                        {
                            data.Reset();
                            error = SaveLoad.Error.Corrupt;
                        }
                    }
                    catch
                    {
                        // Any failure while opening, reading or deserializing the file gives
                        // LoadSaveError.
                        error = SaveLoad.Error.LoadSaveError;
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            fileStream.Close();
                        }
                    }
                }
                else
                {
                    error = SaveLoad.Error.FileDoesNotExist;
                }

                // Disposal sits outside the file try, so it runs on every path after the container
                // opens. A failure here replaces any earlier error with LoadSaveError.
                try
                {
                    saveloadContainer.Dispose();
                }
                catch
                {
                    error = SaveLoad.Error.LoadSaveError;
                }
            }
            else
            {
                device = null;
                error = SaveLoad.Error.DeviceRemoved;
            }
            outData = data;
            return error;
        }

        /// <summary>
        /// Writes data as XML into the save file. It returns None on success, LoadSaveError when
        /// opening, writing or disposing fails, and DeviceRemoved when no connected device is held.
        /// </summary>
        private SaveLoad.Error SaveData(SaveLoadData.Data data)
        {
            SaveLoad.Error error = SaveLoad.Error.None;

            if (device != null && device.IsConnected)
            {
                Microsoft.Xna.Framework.Storage.StorageContainer saveloadContainer;
                try
                {
                    saveloadContainer = OpenContainer(device, "CyroriaHeli");
                }
                catch
                {
                    return SaveLoad.Error.LoadSaveError;
                }

                string filename = SaveLoadData.SaveFilename();
                System.IO.Stream fileStream = null;
                try
                {
                    // FileMode.Create replaces any existing save file of the same name.
                    fileStream = saveloadContainer.OpenFile(filename, System.IO.FileMode.Create);
                    // Fixed head and tail values are stored in the data on every save, just before
                    // serializing.
                    data.HeadMagicNumber = 834201589;
                    data.TailMagicNumber = 1965733087;
                    System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(SaveLoadData.Data));
                    ser.Serialize(fileStream, data);
                }
                catch
                {
                    error = SaveLoad.Error.LoadSaveError;
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
                // As in LoadData, a failure to dispose the container turns an otherwise successful
                // save into LoadSaveError.
                try
                {
                    saveloadContainer.Dispose();
                }
                catch
                {
                    error = SaveLoad.Error.LoadSaveError;
                }
            }
            else
            {
                device = null;
                error = SaveLoad.Error.DeviceRemoved;
            }
            return error;
        }

        /// <summary>
        /// Removes the save file if it exists and swallows any storage failure. The
        /// SaveErrorMessageReply state calls it before asking for a device again.
        /// </summary>
        private void DeleteData()
        {
            if (device != null && device.IsConnected)
            {
                try
                {
                    Microsoft.Xna.Framework.Storage.StorageContainer saveloadContainer = OpenContainer(device, "CyroriaHeli");

                    string filename = SaveLoadData.SaveFilename();
                    if (saveloadContainer.FileExists(filename))
                    {
                        saveloadContainer.DeleteFile(filename);
                    }
                    saveloadContainer.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Worker thread for the current load or save; the worker sets it back to null as its last
        /// step.
        /// </summary>
        System.Threading.Thread saveloadThread;
        /// <summary>
        /// Chosen storage device, used by every load and save until it is cleared when found
        /// disconnected or by a load-error reply.
        /// </summary>
        Microsoft.Xna.Framework.Storage.StorageDevice device;
        /// <summary>
        /// Current Update step; None means no flow is running.
        /// </summary>
        SaveLoad.States state;
        /// <summary>
        /// Set by LoadGame and SaveGame so that the StorageDevice state knows which state follows
        /// device selection.
        /// </summary>
        SaveLoad.Type type = SaveLoad.Type.Load;
        /// <summary>
        /// Read and reset by both LoadGameComplete and SaveGameComplete.
        /// </summary>
        SaveLoad.Progress saveloadProgress;
        /// <summary>
        /// Tracks only the sign-out message flow, which SignOutMessageComplete polls.
        /// </summary>
        SaveLoad.Progress messageboxProgress;
        /// <summary>
        /// Player whose sign-in, storage selector and sign-out the flow follows.
        /// </summary>
        PlayerIndex indexSignIn;

        bool savingDisabled;
        /// <summary>
        /// Written by the worker threads and read by Update only after the worker has ended.
        /// </summary>
        SaveLoad.Error loadError;
        SaveLoad.Error saveError;
        /// <summary>
        /// Filled by the SignedOut event handler and emptied by HasPlayerSignedOut or
        /// ClearPlayerSignedOut.
        /// </summary>
        System.Collections.Generic.List<SaveLoad.SignOut> signout = new System.Collections.Generic.List<SaveLoad.SignOut>();
        /// <summary>
        /// Pending storage selector result from ShowStorageDevice, polled in the StorageDevice
        /// state.
        /// </summary>
        IAsyncResult result;

        public PlayerIndex IndexSignIn
        {
            get
            {
                return indexSignIn;
            }
        }

        public bool SavingDisabled
        {
            get
            {
                // An enabled cheat disables saving whatever the stored flag says, so setting the
                // property to false cannot override the cheat.
                return Program.Game.CheatCode.CheatEnabled() || savingDisabled;
            }
            set
            {
                savingDisabled = value;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SaveLoad()
        {
            // Subscribes to the static SignedOut event, which queues every sign-out for
            // HasPlayerSignedOut.
            Microsoft.Xna.Framework.GamerServices.SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

            saveloadData = new SaveLoadData.Data();
            // Both buffers start reset, so a save made before any load writes default data.
            saveloadData.Reset();

            tempsaveloadData = new SaveLoadData.Data();
            tempsaveloadData.Reset();
        }

        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            SignedInGamer gamer = e.Gamer;
            PlayerIndex index = gamer.PlayerIndex;
            signout.Add(new SaveLoad.SignOut(index));
        }

        /// <summary>
        /// Returns whether player has signed out.
        /// </summary>
        /// <returns>Whether player has signed out.</returns>
        public bool HasPlayerSignedOut()
        {
            bool value = false;
            // Returns true if any queued sign-out matches indexSignIn, and empties the queue
            // either way. Each sign-out is reported at most once, and sign-outs of other players
            // are dropped.
            if (signout.Count > 0)
            {
                for (int i = 0; i < signout.Count; i++)
                {
                    if (indexSignIn == signout[i].PlayerIndex)
                    {
                        value = true;
                    }
                }
                signout.Clear();
            }
            return value;
        }

        /// <summary>
        /// Clears sign out.
        /// </summary>
        public void ClearPlayerSignedOut()
        {
            signout.Clear();
        }

        public bool IsUserSignedIn(PlayerIndex index)
        {
            SignedInGamer signedinGamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[index];
            // SignedInGamers gives null for an index with no signed-in gamer.
            if (signedinGamer == null)
            {
                return false;
            }
            return true;
        }

        public string GetPlayerName(PlayerIndex index)
        {
            SignedInGamer signedinGamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[index];
            // Returns null when no gamer is signed in, when Helper.IsASCII rejects the tag, or
            // when the tag is longer than 20 characters. For example, a 21-character tag gives
            // null.
            if (
                signedinGamer != null &&
                Helper.IsASCII(signedinGamer.Gamertag) &&
                signedinGamer.Gamertag.Length <= MaxGamertagLength
               )
            {
                return signedinGamer.Gamertag;
            }
            return null;
        }

        public bool CanShowBuyGame(PlayerIndex playerIndex)
        {
            // Returns true only in trial mode, for a signed-in gamer allowed to buy content;
            // indexes below PlayerIndex.One are rejected.
            if (playerIndex >= PlayerIndex.One)
            {
                SignedInGamer signedinGamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex];
                if (signedinGamer != null)
                {
                    if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode && signedinGamer.Privileges.AllowPurchaseContent)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ShowMarketplace(PlayerIndex playerIndex)
        {
            // Any failure to show the marketplace is ignored.
            try
            {
                Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(playerIndex);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ends the current flow as complete and turns saving off, so later SaveGame calls finish
        /// at once without touching storage until LoadGame clears the flag.
        /// </summary>
        private void DisableSaving()
        {
            state = SaveLoad.States.None;
            saveloadProgress = SaveLoad.Progress.Complete;
            SavingDisabled = true;
        }

        public void LoadGame(PlayerIndex index)
        {
            // Records the player and skips the sign-in panel if that player is already signed in.
            // The state only moves on when Update runs.
            indexSignIn = index;
            saveloadProgress = SaveLoad.Progress.InProgress;
            SavingDisabled = false;
            type = SaveLoad.Type.Load;
            state = IsUserSignedIn(indexSignIn) ?
                SaveLoad.States.ShowStorageDevice : SaveLoad.States.ShowSignIn;
        }
        public bool LoadGameComplete()
        {
            // Returns true once per finished operation. Because SaveGameComplete checks the same
            // flag, whichever method is called first consumes the completion.
            if (saveloadProgress == SaveLoad.Progress.Complete)
            {
                saveloadProgress = SaveLoad.Progress.None;
                return true;
            }
            return false;
        }

        public void SaveGame()
        {
            // With saving disabled, the call finishes at once and the next SaveGameComplete
            // returns true.
            if (SavingDisabled)
            {
                saveloadProgress = SaveLoad.Progress.Complete;
                state = SaveLoad.States.None;
                return;
            }
            saveloadProgress = SaveLoad.Progress.InProgress;
            SavingDisabled = false;
            type = SaveLoad.Type.Save;
            // Goes straight to Save. If no device is held yet, the Save state sends the flow to
            // the selector first, and type brings it back to Save afterwards.
            state = SaveLoad.States.Save;
        }

        public bool SaveGameComplete()
        {
            if (saveloadProgress == SaveLoad.Progress.Complete)
            {
                saveloadProgress = SaveLoad.Progress.None;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Displays sign out message.
        /// </summary>
        public void SignOutMessage()
        {
            // Uses its own progress flag, so SignOutMessageComplete waits on it apart from load
            // and save completion, but it does replace the current state.
            messageboxProgress = SaveLoad.Progress.InProgress;
            state = SaveLoad.States.SignOutMessage;
        }

        public bool SignOutMessageComplete()
        {
            if (messageboxProgress == SaveLoad.Progress.Complete)
            {
                messageboxProgress = SaveLoad.Progress.None;
                return true;
            }
            return false;
        }

        private bool ShowSignIn()
        {
            // Returns true only if the Guide was hidden and the sign-in panel opened with one pane
            // and no online-profile requirement. On false, the state stays put and Update tries
            // again on its next call.
            if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
            {
                try
                {
                    Microsoft.Xna.Framework.GamerServices.Guide.ShowSignIn(1, false);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        private bool ShowStorageDevice()
        {
            // Starts the selector asynchronously and keeps its result for the StorageDevice state.
            // On false, the flow stays in ShowStorageDevice and tries again.
            if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
            {
                try
                {
                    result = Microsoft.Xna.Framework.Storage.StorageDevice.BeginShowSelector(indexSignIn, null, null);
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
        /// Advances at most one step per call, so it must run every frame while a flow is in
        /// progress. States waiting on the Guide, a message box or a worker break and try again on
        /// the next call.
        /// </summary>
        public void Update()
        {
            int answer;

            switch (state)
            {
                case SaveLoad.States.ShowSignIn:
                    {
                        if (ShowSignIn())
                        {
                            state = SaveLoad.States.SignIn;
                        }
                        break;
                    }
                case SaveLoad.States.SignIn:
                    {
                        // Waits until the sign-in panel is closed before checking whether the
                        // player actually signed in.
                        if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                        {
                            if (IsUserSignedIn(indexSignIn))
                            {
                                state = SaveLoad.States.ShowStorageDevice;
                            }
                            else
                            {
                                state = SaveLoad.States.SignInMessage;
                            }
                        }
                        break;
                    }
                case SaveLoad.States.SignInMessage:
                    {
                        if (Program.Game.SaveLoadMessage.MessageBoxNoSignIn())
                        {
                            state = SaveLoad.States.SignInMessageReply;
                        }
                        break;
                    }
                case SaveLoad.States.SignInMessageReply:
                    {
                        if (Program.Game.SaveLoadMessage.GetReply(out answer))
                        {
                            // Reply 1 gives up and disables saving; reply 0 and any other reply
                            // open the sign-in panel again.
                            if (answer == 0)
                                state = SaveLoad.States.ShowSignIn;
                            else if (answer == 1)
                                DisableSaving();
                            else
                                state = SaveLoad.States.ShowSignIn;
                        }
                        break;
                    }
                case SaveLoad.States.ShowStorageDevice:
                    {
                        if (ShowStorageDevice())
                        {
                            state = SaveLoad.States.StorageDevice;
                        }
                        break;
                    }
                case SaveLoad.States.StorageDevice:
                    {
                        // Checks the selector only once it has finished, so EndShowSelector does
                        // not block the Update thread.
                        if (result.IsCompleted)
                        {
                            state = SaveLoad.States.None;
                            device = Microsoft.Xna.Framework.Storage.StorageDevice.EndShowSelector(result);
                            // A null or disconnected device, such as after a cancelled selector,
                            // leads to the no-device message.
                            if (device != null && device.IsConnected)
                            {
                                if (type == SaveLoad.Type.Load)
                                {
                                    state = SaveLoad.States.Load;
                                    // With skip-auto-load set, the load completes without reading
                                    // the file, and saveloadData keeps its current contents.
                                    if (skipAutoLoad)
                                    {
                                        state = SaveLoad.States.None;
                                        saveloadProgress = SaveLoad.Progress.Complete;
                                    }
                                }
                                else
                                {
                                    state = SaveLoad.States.Save;
                                }
                            }
                            else
                            {
                                state = SaveLoad.States.StorageDeviceMessage;
                            }
                        }
                        break;
                    }
                case SaveLoad.States.StorageDeviceMessage:
                    {
                        if (Program.Game.SaveLoadMessage.MessageBoxNoStorageDevice())
                        {
                            state = SaveLoad.States.StorageDeviceMessageReply;
                        }
                        break;
                    }
                case SaveLoad.States.StorageDeviceMessageReply:
                    {
                        if (Program.Game.SaveLoadMessage.GetReply(out answer))
                        {
                            // Reply 0 shows the selector again, reply 1 finishes without a device,
                            // reply 2 disables saving, and any other reply shows the selector
                            // again.
                            if (answer == 0)
                                state = SaveLoad.States.ShowStorageDevice;
                            else if (answer == 1)
                            {
                                saveloadProgress = SaveLoad.Progress.Complete;
                                state = SaveLoad.States.None;
                            }
                            else if (answer == 2)
                                DisableSaving();
                            else
                                state = SaveLoad.States.ShowStorageDevice;
                        }
                        break;
                    }
                case SaveLoad.States.Load:
                    {
                        // The saving flag goes up even while the state still waits for the Guide
                        // to close.
                        saving = true;
                        if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                        {
                            LoadDataASync();
                            state = SaveLoad.States.Loading;
                        }
                        break;
                    }
                case SaveLoad.States.Loading:
                    {
                        // Results are read only after the worker is no longer alive, so loadError
                        // and tempsaveloadData are read without a lock.
                        if (!Program.Game.IsThreadAlive(saveloadThread))
                        {
                            saving = false;

                            if (loadError == SaveLoad.Error.None)
                            {
                                // The loaded data becomes live and ReadFrom is called on it. A
                                // missing file instead leaves the current data untouched and still
                                // completes.
                                saveloadData = tempsaveloadData;
                                saveloadData.ReadFrom();
                                saveloadProgress = SaveLoad.Progress.Complete;
                                state = SaveLoad.States.None;
                            }
                            else if (loadError == SaveLoad.Error.FileDoesNotExist)
                            {
                                saveloadProgress = SaveLoad.Progress.Complete;
                                state = SaveLoad.States.None;
                            }
                            else if (loadError == SaveLoad.Error.Corrupt)
                            {
                                state = SaveLoad.States.CorruptGameMessage;
                            }
                            else
                            {
                                state = SaveLoad.States.LoadErrorMessage;
                            }
                        }
                        break;
                    }
                case SaveLoad.States.Save:
                    {
                        // A save before any device was chosen, or after the device was dropped,
                        // first goes through the selector.
                        if (device == null)
                        {
                            state = SaveLoad.States.ShowStorageDevice;
                        }
                        else
                        {
                            saving = true;
                            if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                            {
                                // WriteTo runs on the Update thread before the worker starts, and
                                // the worker then serializes tempsaveloadData.
                                saveloadData.WriteTo();
                                tempsaveloadData = saveloadData;
                                SaveDataASync();
                                state = SaveLoad.States.Saving;
                            }
                        }
                        break;
                    }
                case SaveLoad.States.Saving:
                    {
                        if (!Program.Game.IsThreadAlive(saveloadThread))
                        {
                            saving = false;

                            // Only a save with no error completes; every failure, including
                            // DeviceRemoved, goes to the save-error message.
                            if (saveError == SaveLoad.Error.None)
                            {
                                saveloadProgress = SaveLoad.Progress.Complete;
                                state = SaveLoad.States.None;
                            }
                            else
                            {
                                state = SaveLoad.States.SaveErrorMessage;
                            }
                        }
                        break;
                    }
                case SaveLoad.States.SignOutMessage:
                    {
                        if (Program.Game.SaveLoadMessage.MessageBoxSignInChange())
                        {
                            state = SaveLoad.States.SignOutMessageReply;
                        }
                        break;
                    }
                case SaveLoad.States.SignOutMessageReply:
                    {
                        if (Program.Game.SaveLoadMessage.GetReply(out answer))
                        {
                            // Any reply closes the sign-out message and completes its own progress
                            // flag.
                            state = SaveLoad.States.None;
                            messageboxProgress = SaveLoad.Progress.Complete;
                        }
                        break;
                    }
                case SaveLoad.States.LoadErrorMessage:
                    {
                        // The flag passed tells the message whether the device was removed, as
                        // opposed to a read failure.
                        if (Program.Game.SaveLoadMessage.MessageBoxLoadError(loadError == SaveLoad.Error.DeviceRemoved))
                        {
                            state = SaveLoad.States.LoadErrorMessageReply;
                        }
                        break;
                    }
                case SaveLoad.States.LoadErrorMessageReply:
                    {
                        if (Program.Game.SaveLoadMessage.GetReply(out answer))
                        {
                            // Reply 0 picks a device again, reply 1 resets the data and finishes,
                            // and any other reply drops the device and retries the load.
                            if (answer == 0)
                            {
                                state = SaveLoad.States.ShowStorageDevice;
                            }
                            else if (answer == 1)
                            {
                                saveloadData.Reset();
                                saveloadProgress = SaveLoad.Progress.Complete;
                                state = SaveLoad.States.None;
                            }
                            else
                            {
                                device = null;
                                state = SaveLoad.States.Load;
                            }
                        }
                        break;
                    }
                case SaveLoad.States.SaveErrorMessage:
                    {
                        // The flag passed tells the message whether the device was removed.
                        if (Program.Game.SaveLoadMessage.MessageBoxSaveError(saveError == SaveLoad.Error.DeviceRemoved))
                        {
                            state = SaveLoad.States.SaveErrorMessageReply;
                        }
                        break;
                    }
                case SaveLoad.States.SaveErrorMessageReply:
                    {
                        if (Program.Game.SaveLoadMessage.GetReply(out answer))
                        {
                            // Reply 0 deletes the save file and picks a device again, reply 1
                            // finishes without saving, reply 2 disables saving, and any other
                            // reply retries the save on the same device.
                            if (answer == 0)
                            {
                                DeleteData();
                                state = SaveLoad.States.ShowStorageDevice;
                            }
                            else if (answer == 1)
                            {
                                saveloadProgress = SaveLoad.Progress.Complete;
                                state = SaveLoad.States.None;
                            }
                            else if (answer == 2)
                            {
                                DisableSaving();
                            }
                            else
                            {
                                state = SaveLoad.States.Save;
                            }
                        }
                        break;
                    }
                case SaveLoad.States.CorruptGameMessage:
                    {
                        if (Program.Game.SaveLoadMessage.MessageBoxCorruptGame())
                        {
                            state = SaveLoad.States.CorruptGameMessageReply;
                        }
                        break;
                    }
                case SaveLoad.States.CorruptGameMessageReply:
                    {
                        if (Program.Game.SaveLoadMessage.GetReply(out answer))
                        {
                            // Reply 0 picks a device again, reply 1 resets the data and finishes,
                            // and any other reply retries the load on the same device.
                            if (answer == 0)
                            {
                                state = SaveLoad.States.ShowStorageDevice;
                            }
                            else if (answer == 1)
                            {
                                saveloadData.Reset();
                                saveloadProgress = SaveLoad.Progress.Complete;
                                state = SaveLoad.States.None;
                            }
                            else
                            {
                                state = SaveLoad.States.Load;
                            }
                        }
                        break;
                    }
            }
        }
    }
}
