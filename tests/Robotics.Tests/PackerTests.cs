/*
 * Checks the packer's framing and checksum, its filtering of received packages, and the
 * serializer's handling of a port that is closed or cannot open. Received bytes are fed through
 * the packer's non-public receive handler one at a time, and answers that pass every check come
 * out through sktF81DtaOut.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using nspEasyAsuro2p0;
using Xunit;

namespace Robotics.Tests
{
    // In the program's collection: its message box must come before the program is closed
    [Collection("Program")]
    public class PackerTests
    {
        [Fact]
        public void CreatedPackageIsFramedAndSumsTo170()
        {
            var pkr = new clsPacker(1, 2, false);
            var utsIrm = new stuIrm { yTgmSdr = 1, yTgmAds = 2, yMsgNum = 7, eMsgTyp = enuXrmTyp.Program, eMsgCmd = enuXrmCmd.ProgramDownloadRequest, yaMsgDta = new byte[] { 0x80, 0x42, 0x81 }, yMsgLen = 3 };

            byte[] yaPkg = pkr.yaCreatePackage(utsIrm, 4);

            // The second argument of yaCreatePackage lands in byte 1, ahead of sender, address,
            // number, type, command, length and data.
            Assert.Equal(new byte[] { 2, 4, 1, 2, 7, (byte)enuXrmTyp.Program, (byte)enuXrmCmd.ProgramDownloadRequest, 3, 0x80, 0x42, 0x81, 0 }, System.Linq.Enumerable.Take(yaPkg, 12));
            Assert.Equal(3, yaPkg[yaPkg.Length - 1]);
            // ySum is a byte, so the sum wraps modulo 256: every byte of the package must add up
            // to 170 modulo 256.
            byte ySum = 0;
            foreach (byte y in yaPkg) ySum += y;
            Assert.Equal(170, ySum);
        }

        [Fact]
        public void OnlyAGoodAnswerOfTheRobotToTheLastPackageIsPassedOn()
        {
            var pkr = new clsPacker(1, 2, false);
            var lstRx = new List<stuIrm>();
            pkr.sktF81DtaOut = utsIrm => lstRx.Add(utsIrm);
            MethodInfo miRx = typeof(clsPacker).GetMethod("vF81RxModeIncomingDataHandler", BindingFlags.NonPublic | BindingFlags.Instance);
            void vReceive(byte[] yaPkg) { foreach (byte y in yaPkg) miRx.Invoke(pkr, new object[] { y }); }
            // The first package sent is number 0, so the answer must be number 1
            pkr.yaHandleConvertingInternalRobotMessageToPackage(new stuIrm { yTgmSdr = 1, yTgmAds = 2, eMsgTyp = enuXrmTyp.Network, eMsgCmd = enuXrmCmd.NetworkAliveRequest });
            var utsAck = new stuIrm { yTgmSdr = 2, yTgmAds = 1, eMsgTyp = enuXrmTyp.Acknowledge, eMsgCmd = enuXrmCmd.NetworkAliveRequest };
            // Number 1 matches the package just sent, which was number 0.
            byte[] yaGood = pkr.yaCreatePackage(utsAck, 1);

            byte[] yaBadSum = (byte[])yaGood.Clone();
            // Changing one byte breaks the sum of 170.
            yaBadSum[4]++;
            byte[] yaBadEtx = (byte[])yaGood.Clone();
            // Only the last byte, the end mark, is changed.
            yaBadEtx[yaBadEtx.Length - 1] = 4;
            vReceive(yaBadSum);
            vReceive(yaBadEtx);
            // Number 3 is not the awaited answer.
            vReceive(pkr.yaCreatePackage(utsAck, 3));
            // Sender 5 is not the robot's address 2.
            vReceive(pkr.yaCreatePackage(new stuIrm { yTgmSdr = 5, yTgmAds = 1, eMsgTyp = enuXrmTyp.Acknowledge }, 1));
            Assert.Empty(lstRx);

            vReceive(yaGood);
            Assert.Equal(enuXrmTyp.Acknowledge, Assert.Single(lstRx).eMsgTyp);
        }

        [Fact]
        public void APortThatIsNotOpenSendsNothingAndOneThatCannotOpenIsReported()
        {
            var ser = new clsSerializer();
            // Nothing chosen yet: a package goes nowhere
            ser.vF91TxModeIncomingDataHandler(new byte[] { 2, 0, 3 });

            // The timer closes the error message box and returns its text.
            List<string> lstMsg = ProgramFixture.lstRunAnswering(() => ser.vF91InitSerialPort(new stuComportSettings("COM0", 2400, 8, StopBits.One, Parity.None, Handshake.None)));
            Assert.StartsWith("Unable to open Comport: COM0", Assert.Single(lstMsg));
            // Passing means a failed open leaves the serializer still taking packages without
            // throwing.
            ser.vF91TxModeIncomingDataHandler(new byte[] { 2, 0, 3 });
        }
    }
}
