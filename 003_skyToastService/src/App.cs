namespace skyToastService {
	/// <summary>
	/// Application Entry Point: opens the settings window, which starts the poller.
	/// </summary>
	public class App : System.Windows.Application {
		[System.STAThreadAttribute()]
		public static void Main() {
			skyToastService.App app = new skyToastService.App();
			app.StartupUri = new System.Uri("ConfigThread.xaml", System.UriKind.Relative);
			app.Run();
		}
	}
}
