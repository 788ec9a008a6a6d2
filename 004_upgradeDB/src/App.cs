namespace upgradeDB {
	/// <summary>
	/// Application Entry Point: opens Window1, which upgrades bdfbz in its constructor.
	/// </summary>
	public class App : System.Windows.Application {
		[System.STAThreadAttribute()]
		public static void Main() {
			upgradeDB.App app = new upgradeDB.App();
			app.StartupUri = new System.Uri("Window1.xaml", System.UriKind.Relative);
			app.Run();
		}
	}
}
