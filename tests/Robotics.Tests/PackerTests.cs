using nspEasyAsuro2p0;
using Xunit;

namespace Robotics.Tests
{
    public class PackerTests
    {
        [Fact]
        public void CreatedPackageIsFramedAndSumsTo170()
        {
            var pkr = new clsPacker(1, 2, false);
            var utsIrm = new stuIrm { yTgmSdr = 1, yTgmAds = 2, yMsgNum = 7, eMsgTyp = enuXrmTyp.Program, eMsgCmd = enuXrmCmd.ProgramDownloadRequest, yaMsgDta = new byte[] { 0x80, 0x42, 0x81 }, yMsgLen = 3 };

            byte[] yaPkg = pkr.yaCreatePackage(utsIrm, 4);

            Assert.Equal(new byte[] { 2, 4, 1, 2, 7, (byte)enuXrmTyp.Program, (byte)enuXrmCmd.ProgramDownloadRequest, 3, 0x80, 0x42, 0x81, 0 }, System.Linq.Enumerable.Take(yaPkg, 12));
            Assert.Equal(3, yaPkg[yaPkg.Length - 1]);
            byte ySum = 0;
            foreach (byte y in yaPkg) ySum += y;
            Assert.Equal(170, ySum);
        }
    }
}
