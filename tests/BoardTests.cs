using System;
using System.Net.Http;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The board program run from Program.Main as its own process, on the stand-in board.
    /// </summary>
    public class BoardTests
    {
        /// <summary>
        /// One client is shared by every test and every request.
        /// </summary>
        private static HttpClient client = new HttpClient();

        /// <summary>
        /// Polls the root path until the server answers. The first 100 failed connections each wait
        /// 100 ms, which is about 10 s. On the next failure, or on any other exception, the process
        /// is killed and the exception is rethrown, so no board is left running.
        /// </summary>
        public static RunningProgram StartBoard()
        {
            RunningProgram board = new RunningProgram("FEZ_PandaApplication1");
            for (int i = 0; ; i++)
            {
                try
                {
                    // Any successful reply counts as ready, whatever its body.
                    Get("");
                    return board;
                }
                catch (HttpRequestException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
                catch (Exception)
                {
                    board.Dispose();
                    throw;
                }
            }
        }

        public static string Get(string command)
        {
            // Blocks until the whole reply body has arrived. A non-success status throws
            // HttpRequestException.
            return client.GetStringAsync("http://127.0.0.1:13000/" + command).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Re-polls up to 50 times, 100 ms apart. If the ending never shows up, it still returns
        /// the last reply, so the caller's assertion shows what was actually seen.
        /// </summary>
        private static string GetUntil(string command, string end)
        {
            string reply = Get(command);
            for (int i = 0; i < 50 && !reply.EndsWith(end); i++)
            {
                Thread.Sleep(100);
                reply = Get(command);
            }
            return reply;
        }

        [Fact]
        public void StartLightsGreenForColdReadingAndCommand1RepliesTypedTemperature()
        {
            using (RunningProgram board = StartBoard())
            {
                board.WaitFor("OutputPort pin 31: True");
                board.WaitFor("OutputPort pin 18: False");
                // The reply ends in "|" and the current reading, which is -22 before anything is
                // typed.
                Assert.Matches(@"^getvalue => .+\|-22$", Get("command1?uri=x"));

                // The new reading is taken up in the background, so the reply is polled until it
                // ends in |31.
                board.Type("700");
                Assert.Matches(@"^getvalue => .+\|31$", GetUntil("command1?uri=x", "|31"));
            }
        }

        [Fact]
        public void RegisterBeepsAndReplies()
        {
            using (RunningProgram board = StartBoard())
            {
                Assert.Matches(@"^registred:.+\|0$", Get("register?uri=http://127.0.0.1:1/channel"));
                board.WaitFor("PWM pin 3: 2000 Hz, duty 50");
            }
        }

        [Fact]
        public void Command2And3PushTestTilesOnlyAfterRegister()
        {
            using (RunningProgram board = StartBoard())
            using (PushReceiver phone = new PushReceiver())
            {
                Assert.Matches(@"^sendpush1 -> .+\|0$", Get("command2?uri=" + phone.Uri));
                // Before any register call the reply is unchanged, but no push reaches the
                // receiver within 1 s.
                Assert.Null(phone.Next(1000));

                Get("register?uri=" + phone.Uri);
                Assert.Matches(@"^sendpush1 -> .+\|0$", Get("command2?uri=" + phone.Uri));
                Assert.Contains("<wp:Title>Test tile 1</wp:Title>", phone.Next());
                // A delivered push is followed by an 8000 Hz beep.
                board.WaitFor("PWM pin 3: 8000 Hz, duty 50");

                Assert.Matches(@"^sendpush2 -> .+\|0$", Get("command3?uri=" + phone.Uri));
                Assert.Contains("<wp:Title>Test tile 2</wp:Title>", phone.Next());
                board.WaitFor("PWM pin 3: 8000 Hz, duty 50");
            }
        }

        [Fact]
        public void PushToUnreachableUriBeepsLowAndStillReplies()
        {
            using (RunningProgram board = StartBoard())
            {
                Get("register?uri=http://127.0.0.1:1/channel");
                // FreePort has already released its port, so nothing listens there. The push
                // fails, giving a 500 Hz beep and never the 8000 Hz one.
                Assert.Matches(@"^sendpush1 -> .+\|0$", Get("command2?uri=http://127.0.0.1:" + PushReceiver.FreePort() + "/channel"));
                board.WaitFor("PWM pin 3: 500 Hz, duty 50");
                Assert.False(board.Printed("8000 Hz"));
            }
        }

        [Fact]
        public void TemperatureWatchSwitchesLedsAndPushesOnlyWhenRangeChanges()
        {
            using (RunningProgram board = StartBoard())
            using (PushReceiver phone = new PushReceiver())
            {
                board.WaitFor("OutputPort pin 31: True");
                Get("register?uri=" + phone.Uri);

                // A reading of 800 moves the temperature into a new range, which sends the H tile
                // with 38 and swaps the two LEDs.
                board.Type("800");
                string hot = phone.Next();
                Assert.Contains("<wp:Title>Test tile H</wp:Title>", hot);
                Assert.Contains("<wp:BackContent>Temperature:38</wp:BackContent>", hot);
                board.WaitFor("OutputPort pin 18: True");
                board.WaitFor("OutputPort pin 31: False");

                Assert.Matches(@"^getvalue => .+\|38$", Get("command1?uri=x"));
                // Asking again while in the same range sends no further push.
                Assert.Null(phone.Next(1000));

                board.Type("0");
                // Only waits for the reading to drop back. The reply itself is not checked.
                GetUntil("command1?uri=x", "|-22");
                Assert.Contains("<wp:Title>Test tile C</wp:Title>", phone.Next());
                board.WaitFor("OutputPort pin 31: True");
                board.WaitFor("OutputPort pin 18: False");
            }
        }

        [Fact]
        public void UnknownCommandGetsEmptyReply()
        {
            using (RunningProgram board = StartBoard())
            {
                // A command the program does not know gets an empty body, not an error status.
                Assert.Equal("", Get("command9?uri=x"));
            }
        }
    }
}
