/*
 * Checks that a save record survives an XmlSerializer round trip with its progress intact, and
 * that GameDetails.CopyTo gives the copy arrays that later changes to the source do not reach.
 */
using System.IO;
using System.Xml.Serialization;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class SaveDataTests
    {
        [Fact]
        public void GameDetailsProgressSurvivesTheSaveFormat()
        {
            SaveLoadData.Data data = new SaveLoadData.Data();
            // Reset comes first so every slot holds its starting value; the last assert expects
            // slot 0, never set here, to load back as Challenge.InvalidBestTime.
            data.Reset();
            data.GameDetails.ControlType = MenuPageControls.ControlTypes.RCControl;
            data.GameDetails.BestTimes[7] = 12.5f;
            data.GameDetails.Scores[7] = 21000;
            data.GameDetails.CompletedTaskMasks[7] = (int)(Challenge.TaskMasks.Stars | Challenge.TaskMasks.BonusO);

            XmlSerializer serializer = new XmlSerializer(typeof(SaveLoadData.Data));
            MemoryStream stream = new MemoryStream();
            serializer.Serialize(stream, data);
            // Rewound, or Deserialize would start reading at the end of what Serialize just wrote.
            stream.Position = 0;
            SaveLoadData.Data loaded = (SaveLoadData.Data)serializer.Deserialize(stream);

            Assert.False(loaded.Corrupt());
            Assert.Equal(MenuPageControls.ControlTypes.RCControl, loaded.GameDetails.ControlType);
            Assert.Equal(12.5f, loaded.GameDetails.BestTimes[7]);
            Assert.Equal(21000, loaded.GameDetails.Scores[7]);
            Assert.Equal((int)(Challenge.TaskMasks.Stars | Challenge.TaskMasks.BonusO), loaded.GameDetails.CompletedTaskMasks[7]);
            Assert.Equal(Challenge.InvalidBestTime, loaded.GameDetails.BestTimes[0]);
        }

        [Fact]
        public void CopyToGivesTheCopyItsOwnArrays()
        {
            GameDetails live = new GameDetails();
            GameDetails saved = new GameDetails();
            live.Scores[3] = 500;
            live.CopyTo(saved);
            // Had CopyTo shared the array instead of copying its contents, this write would show
            // through and saved.Scores[3] would read 900.
            live.Scores[3] = 900;

            Assert.Equal(500, saved.Scores[3]);
        }
    }
}
