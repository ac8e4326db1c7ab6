// Plays the phone's part for AppPhone3 on the stand-in phone platform: starts App, shows
// MainPage with the Locator's MainViewModel as App.xaml and MainPage.xaml bind it, prints the
// page's texts each time they change, and takes each line typed (cmd1, cmd2, cmd3) as a tap on
// that button. All of it runs on the phone's UI thread, the stand-in dispatcher.
using System;
using System.Windows;
using System.Windows.Threading;
using AppPhone3;

Dispatcher dispatcher = Deployment.Current.Dispatcher;
MainViewModel viewModel = null;
dispatcher.BeginInvoke(() =>
{
    App app = new App();
    app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
    MainPage page = new MainPage();
    page.DataContext = new ViewModelLocator().MainViewModel;
    viewModel = (MainViewModel)page.DataContext;
    viewModel.PropertyChanged += (sender, e) =>
        Console.WriteLine(e.PropertyName + ": " + typeof(MainViewModel).GetProperty(e.PropertyName).GetValue(viewModel));
});

string line;
while ((line = Console.ReadLine()) != null)
{
    string tap = line.Trim();
    dispatcher.BeginInvoke(() =>
    {
        if (tap == "cmd1") viewModel.ButtonRoomCmd1.Execute(null);
        if (tap == "cmd2") viewModel.ButtonRoomCmd2.Execute(null);
        if (tap == "cmd3") viewModel.ButtonRoomCmd3.Execute(null);
    });
}
