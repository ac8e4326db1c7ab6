/*
 * Runs AppPhone1's host beside the room server, types taps in the host's "<room> <cmd>" form and
 * waits for the lines each program prints, so each result is checked from both sides of the HTTP
 * call.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// AppPhone1 as its host runs it on the stand-in phone, beside the stand-in room server.
    /// </summary>
    public class AppPhone1Tests
    {
        [Fact]
        public void RoomCommandsSwitchAndReportThatRoomsOutputInThatRoomOnly()
        {
            using (RunningProgram server = new RunningProgram("RoomServer"))
            using (RunningProgram phone = new RunningProgram("AppPhone1Host"))
            {
                server.WaitFor("Room server on");
                phone.Type("2 cmd1");
                phone.WaitFor("Room2: output 2: on");
                phone.Type("2 cmd3");
                phone.WaitFor("Room2: output 2: on");
                phone.Type("2 cmd2");
                phone.WaitFor("Room2: output 2: off");
                server.WaitFor("turnOn -> output 2: on");
                server.WaitFor("status -> output 2: on");
                server.WaitFor("turnOff -> output 2: off");
                // Only room 2 was tapped, and the host prints a room's line only when that room's
                // own view model raises PropertyChanged.
                Assert.False(phone.Printed("Room1:"));
                Assert.False(phone.Printed("Room3:"));
            }
        }

        [Fact]
        public void TapWithRoomServerStoppedShowsMessageBox()
        {
            using (RunningProgram phone = new RunningProgram("AppPhone1Host"))
            {
                phone.Type("1 cmd1");
                // No room server runs here, so the request cannot connect, and the stub message
                // box prints the failure.
                phone.WaitFor("MessageBox: Connection refused");
            }
        }
    }
}
