namespace Restauration {
	using System;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;
	
	public class App : System.Windows.Application {
		
		/// <summary>
		/// InitializeComponent
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void InitializeComponent() {
			this.StartupUri = new System.Uri("Window1.xaml", System.UriKind.Relative);
		}
		
		/// <summary>
		/// Application Entry Point.
		/// </summary>
		[System.STAThreadAttribute()]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static void Main() {
			// Creates and starts the application by hand on the Backup folder beside the program.
			// Run blocks until the dispatcher shuts down, which happens when the window unloads.
			Restauration.App app = new Restauration.App();
			app.Run(new Window1(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backup")));
		}
	}
}
