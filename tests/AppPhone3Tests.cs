/*
 * Runs AppPhone3's host, mostly beside the board program that BoardTests starts, and checks what
 * the host prints: ResponseMess and ResponseTemp changes, the tiles that the stub push channel
 * receives, and message boxes. Taps are typed lines. The last test calls EventResultArgs directly.
 */
using System.Net;
using System.Net.Sockets;
using AppPhone3;
using Xunit;

namespace Tests
{
    /// <summary>
    /// AppPhone3 as its host runs it on the stand-in phone, beside the board program.
    /// </summary>
    public class AppPhone3Tests
    {
        [Fact]
        public void StartOpensChannelRegistersWithBoardAndShowsCmd1Reply()
        {
            using (RunningProgram board = BoardTests.StartBoard())
            using (RunningProgram phone = new RunningProgram("AppPhone3Host"))
            {
                // The start-up order shows here: the channel connects, the app registers with the
                // board, then a cmd1 request brings the temperature and the value.
                phone.WaitFor("ResponseMess: IsConnected:True");
                phone.WaitFor("ResponseMess: registred:");
                phone.WaitFor("ResponseTemp: -22");
                phone.WaitFor("ResponseMess: getvalue => ");
            }
        }

        [Fact]
        public void Cmd2PushesTile1ToChannelAndTapWhilePendingIsDropped()
        {
            using (RunningProgram board = BoardTests.StartBoard())
            using (RunningProgram phone = new RunningProgram("AppPhone3Host"))
            {
                phone.WaitFor("ResponseMess: getvalue => ");
                phone.Type("cmd2");
                // This tap comes while cmd2's push is still pending, so the app is expected to
                // drop it rather than queue it.
                phone.Type("cmd3");
                phone.WaitFor("ResponseMess: cmd2");
                Assert.Contains("<wp:Title>Test tile 1</wp:Title>", phone.WaitFor("Tile on channel1: "));
                phone.WaitFor("ResponseMess: sendpush1 -> ");
                Assert.False(phone.Printed("cmd3"));

                // The first push has finished, so this cmd3 goes through and pushes the second
                // tile.
                phone.Type("cmd3");
                Assert.Contains("<wp:Title>Test tile 2</wp:Title>", phone.WaitFor("Tile on channel1: "));
                phone.WaitFor("ResponseMess: sendpush2 -> ");
            }
        }

        [Fact]
        public void TapWithBoardStoppedShowsMessageBox()
        {
            using (RunningProgram phone = new RunningProgram("AppPhone3Host"))
            {
                phone.WaitFor("MessageBox: Connection refused");
                phone.Type("cmd1");
                phone.WaitFor("ResponseMess: cmd1");
                phone.WaitFor("MessageBox: Connection refused");
            }
        }

        [Fact]
        public void ChannelErrorShowsNotConnectedAndRegistersNothing()
        {
            TcpListener taken = new TcpListener(IPAddress.Loopback, 0);
            taken.Start();
            try
            {
                string port = ((IPEndPoint)taken.LocalEndpoint).Port.ToString();
                // This port is already held, so the stub channel's listener can't start, and
                // ErrorOccurred fires instead of ChannelUriUpdated.
                using (RunningProgram phone = new RunningProgram("AppPhone3Host", "PHONE_PUSH_PORT", port))
                {
                    phone.WaitFor("ResponseMess: IsConnected:False");
                    // No board runs here, so any registration attempt would end in a Connection
                    // refused message box. Seeing none after a second means nothing was sent.
                    System.Threading.Thread.Sleep(1000);
                    Assert.False(phone.Printed("MessageBox"));
                }
            }
            finally
            {
                taken.Stop();
            }
        }

        [Fact]
        public void ReplySplitsIntoStatusAndValue()
        {
            // The reply splits at the bar and each side is trimmed, so " on | 21 " gives on and
            // 21.
            EventResultArgs args = new EventResultArgs("cmd1", " on | 21 ");
            Assert.Equal("cmd1", args.Command);
            Assert.Equal("on", args.Data1);
            Assert.Equal("21", args.Data2);
        }
    }
}
