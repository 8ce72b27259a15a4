using GatewaySvc;
using Xunit;

namespace GatewaySvc.Tests
{
    public class PbrConstantsTests
    {
        [Fact]
        public void EveryModelHasARegisterTableWithRowZero()
        {
            foreach (byte type in PbrConstants.PbrTypeCollection.Keys)
            {
                Assert.True(PbrConstants.PbrRegCollection.ContainsKey(type), PbrConstants.PbrTypeCollection[type]);
                // A new register of a ПБР starts at row 0, and changing it reads that row.
                Assert.True(PbrConstants.PbrRegCollection[type].ContainsKey(0), PbrConstants.PbrTypeCollection[type]);
            }
        }
    }
}
