namespace Salaire_ {
	using System;
	using System.Windows;

	public class App : System.Windows.Application {

		/// <summary>
		/// Application Entry Point: the home window signs the user in and opens the program's windows.
		/// </summary>
		[System.STAThreadAttribute()]
		public static void Main() {
			// Each Window1 keeps a hidden Cloture that is never closed, so the program ends with
			// the home window rather than with the last window.
			Salaire_.App app = new Salaire_.App();
			app.ShutdownMode = ShutdownMode.OnMainWindowClose;
			app.Run(new Accueil());
		}
	}
}
