/*
 * Moves settings and challenge progress between the running game and a Data struct kept under an
 * XML file name. WriteTo fills the struct from the options menu and the game's details, and
 * ReadFrom pushes a struct's values back into them. Corrupt compares the two marker fields with
 * the constants that Reset writes. Trial mode uses its own file name and clears challenge progress
 * on both paths.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace SelteRa
{
    public class SaveLoadData
    {
        public const string ContainerName = "CyroriaHeli";
        public static string SaveFilename()
        {
            return Guide.IsTrialMode ? "helichaltrial.xml" : "helichalsave.xml";
        }

        //Magic Head and Tail help detect corrupt saved data
        public const int Head = 0x31B8E7F5;
        public const int Tail = 0x752AB4DF;

        //
        // Save and load data structure
        //
        public struct Data
        {
            public int HeadMagicNumber; //Corrupt save files are not loaded

            public int MusicVolume;
            public int SoundEffectVolume;

            public GameDetails GameDetails;

            public int TailMagicNumber;

            //
            // Start with clean data
            //
            public void Reset()
            {
                HeadMagicNumber = Head;

                // Both volumes start at 8 in fresh data.
                MusicVolume = 8;
                SoundEffectVolume = 8;

                GameDetails = new GameDetails();

                TailMagicNumber = Tail;
            }

            //
            // Check for corrupt data
            //
            public bool Corrupt()
            {
                //Check for magic numbers
                if (HeadMagicNumber != Head)
                {
                    // If either marker differs from its constant, the data counts as corrupt; only
                    // when both match does this return false.
                    return true;
                }

                if (TailMagicNumber != Tail)
                {
                    return true;
                }

                return false;
            }

            //
            // Write data to save
            //
            public void WriteTo()
            {
                MenuPageOptions menuPageOptions = Program.Game.Menu.MenuPageOptions;
                MusicVolume = menuPageOptions.Options[(int)MenuPageOptions.Items.MusicVolume].VarInt;
                SoundEffectVolume = menuPageOptions.Options[(int)MenuPageOptions.Items.SoundEffectVolume].VarInt;

                if (Guide.IsTrialMode)
                {
                    Program.Game.GameDetails.ClearChallenges();
                }
                else
                {
                    Program.Game.GameDetails.WriteChallenges();
                }
                // The game's details are copied in after the challenges are cleared or written, so
                // the copy reflects that step.
                Program.Game.GameDetails.CopyTo(GameDetails);
            }

            //
            // Read data from save
            //
            public void ReadFrom()
            {
                MenuPageOptions menuPageOptions = Program.Game.Menu.MenuPageOptions;
                menuPageOptions.Options[(int)MenuPageOptions.Items.MusicVolume].VarInt = MusicVolume;
                // Each loaded volume goes through the option's Limit straight after assignment,
                // before anything else reads it.
                menuPageOptions.Options[(int)MenuPageOptions.Items.MusicVolume].Limit();
                menuPageOptions.Options[(int)MenuPageOptions.Items.SoundEffectVolume].VarInt = SoundEffectVolume;
                menuPageOptions.Options[(int)MenuPageOptions.Items.SoundEffectVolume].Limit();

                // A missing GameDetails gets a fresh one here, but nothing is copied to the game,
                // which keeps its current details.
                if (GameDetails == null)
                {
                    GameDetails = new GameDetails();
                }
                else
                {
                    GameDetails.CopyTo(Program.Game.GameDetails);
                }

                // In trial mode progress is cleared even after a copy, and ReadChallenges runs in
                // both modes.
                if (Guide.IsTrialMode)
                {
                    Program.Game.GameDetails.ClearChallenges();
                }
                Program.Game.GameDetails.ReadChallenges();
            }
        }
    }
}
