namespace skyToast {
	/// <summary>
	/// Application Entry Point: shows the alert written by the poller in alertdata.xml.
	/// </summary>
	public class App : System.Windows.Application {
		[System.STAThreadAttribute()]
		public static void Main() {
			skyToast.App app = new skyToast.App();
			app.Run(new Alerte());
		}
	}
}
