using GatewaySvc;
using Xunit;

namespace GatewaySvc.Tests
{
    public class LogItemTests
    {
        [Fact]
        public void LevelAndEventTextsFollowTheirCodes()
        {
            LogItem item = new LogItem();
            item.Level = 3;
            item.Event = 3;
            Assert.Equal("Сведения", item.LevelStr);
            Assert.Equal("Передача команды устройству", item.EventStr);

            // A code that is not listed keeps the text of the one before.
            item.Level = 7;
            item.Event = 4;
            Assert.Equal("Сведения", item.LevelStr);
            Assert.Equal("Передача команды устройству", item.EventStr);
        }
    }
}
