// Plays the phone's part for AppPhone1 on the stand-in phone platform: starts App, shows
// MainPage and its rooms, each with the Locator's ViewModelRoomN as RoomN.xaml binds it, prints
// each room's ResponseMessage as it changes, and takes each line "<room> <cmd>" (e.g. "2 cmd1")
// as a tap on that room's button. All of it runs on the phone's UI thread, the stand-in dispatcher.
using System;
using System.Windows;
using System.Windows.Threading;
using AppPhone1;

Dispatcher dispatcher = Deployment.Current.Dispatcher;
BaseViewModelRoom[] rooms = null;
dispatcher.BeginInvoke(() =>
{
    App app = new App();
    app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
    MainPage page = new MainPage();
    ViewModelLocator locator = new ViewModelLocator();
    Room1 room1 = new Room1();
    room1.DataContext = locator.ViewModelRoom1;
    Room2 room2 = new Room2();
    room2.DataContext = locator.ViewModelRoom2;
    Room3 room3 = new Room3();
    room3.DataContext = locator.ViewModelRoom3;
    rooms = new BaseViewModelRoom[] { (BaseViewModelRoom)room1.DataContext, (BaseViewModelRoom)room2.DataContext, (BaseViewModelRoom)room3.DataContext };
    for (int i = 0; i < rooms.Length; i++)
    {
        BaseViewModelRoom room = rooms[i];
        string name = "Room" + (i + 1);
        room.PropertyChanged += (sender, e) => Console.WriteLine(name + ": " + room.ResponseMessage);
    }
});

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] tap = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int number;
    if (tap.Length != 2 || !int.TryParse(tap[0], out number) || number < 1 || number > 3) continue;
    dispatcher.BeginInvoke(() =>
    {
        BaseViewModelRoom room = rooms[number - 1];
        if (tap[1] == "cmd1") room.ButtonRoomCmd1.Execute(null);
        if (tap[1] == "cmd2") room.ButtonRoomCmd2.Execute(null);
        if (tap[1] == "cmd3") room.ButtonRoomCmd3.Execute(null);
    });
}
