/*
 * Dialog that shows a Simulator in a property grid and drives it through buttons. The constructor
 * builds the controls, binds the grid, sets the buttons from the current state and then subscribes
 * to the simulator's EnterSimulation, ExitSimulation and StateChanged events. Each handler moves
 * to the UI thread if needed and refreshes the buttons through UpdateControl, and OnClosing
 * removes the three subscriptions.
 */
namespace SimulatorUI {

	
	class SimulatorForm : System.Windows.Forms.Form 
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SimulatorForm(DrameTix.Simulation.Simulator simulator) 
		{
			this.InitializeComponent();
			this.m_simulator = simulator;
			this.m_propertyGrid.SelectedObject = simulator;
			// The button state is set here because no event has fired yet; the handlers subscribed
			// next keep it current from then on.
			this.UpdateControl();
			simulator.EnterSimulation += new System.EventHandler(this.OnSimulatorEnterSimulation);
			simulator.ExitSimulation += new System.EventHandler(this.OnSimulatorExitSimulation);
			simulator.StateChanged += new System.EventHandler(this.OnSimulatorStateChanged);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing) 
		{
			// Components in the container are released only on an explicit Dispose, not from a
			// finalizer.
			if (disposing && this.m_components != null) 
			{
				this.m_components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) 
		{
			// Removing a newly created delegate works because delegates compare by target and
			// method. Unsubscribing stops the simulator from calling into the closed form and from
			// keeping it reachable.
			this.m_simulator.EnterSimulation -= new System.EventHandler(this.OnSimulatorEnterSimulation);
			this.m_simulator.ExitSimulation -= new System.EventHandler(this.OnSimulatorExitSimulation);
			this.m_simulator.StateChanged -= new System.EventHandler(this.OnSimulatorStateChanged);
			base.OnClosing(e);
		}

		
		/// <summary>
		/// Places the property grid so it fills the window above a bottom panel of four buttons.
		/// m_btnMinimize is wired to OnPauseButtonClicked, and Start and Stop to their own
		/// handlers. m_btnPause has no click handler: its DialogResult of Cancel, together with its
		/// being the form's CancelButton, closes the dialog on a click or on Escape.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void InitializeComponent() 
		{
			this.m_panel = new System.Windows.Forms.Panel();
			this.m_btnMinimize = new System.Windows.Forms.Button();
			this.m_btnPause = new System.Windows.Forms.Button();
			this.m_btnStop = new System.Windows.Forms.Button();
			this.m_btnStart = new System.Windows.Forms.Button();
			this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.m_panel.SuspendLayout();
			this.SuspendLayout();
			this.m_panel.Controls.Add(this.m_btnMinimize);
			this.m_panel.Controls.Add(this.m_btnPause);
			this.m_panel.Controls.Add(this.m_btnStop);
			this.m_panel.Controls.Add(this.m_btnStart);
			this.m_panel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panel.Location = new System.Drawing.Point(0, 263);
			this.m_panel.Name = HiddenStrings.ResourceStrings.GetString(360);
			this.m_panel.Size = new System.Drawing.Size(458, 56);
			this.m_panel.TabIndex = 0;
			this.m_btnMinimize.Location = new System.Drawing.Point(104, 16);
			this.m_btnMinimize.Name = HiddenStrings.ResourceStrings.GetString(2124);
			this.m_btnMinimize.Size = new System.Drawing.Size(80, 24);
			this.m_btnMinimize.TabIndex = 3;
			this.m_btnMinimize.Text = HiddenStrings.ResourceStrings.GetString(2144);
			this.m_btnMinimize.Click += new System.EventHandler(this.OnPauseButtonClicked);
			this.m_btnPause.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnPause.Location = new System.Drawing.Point(376, 16);
			this.m_btnPause.Name = HiddenStrings.ResourceStrings.GetString(2158);
			this.m_btnPause.Size = new System.Drawing.Size(72, 24);
			this.m_btnPause.TabIndex = 2;
			this.m_btnPause.Text = HiddenStrings.ResourceStrings.GetString(2178);
			this.m_btnStop.Location = new System.Drawing.Point(192, 16);
			this.m_btnStop.Name = HiddenStrings.ResourceStrings.GetString(2192);
			this.m_btnStop.Size = new System.Drawing.Size(80, 24);
			this.m_btnStop.TabIndex = 1;
			this.m_btnStop.Text = HiddenStrings.ResourceStrings.GetString(2210);
			this.m_btnStop.Click += new System.EventHandler(this.OnStopButtonClicked);
			this.m_btnStart.Location = new System.Drawing.Point(16, 16);
			this.m_btnStart.Name = HiddenStrings.ResourceStrings.GetString(2222);
			this.m_btnStart.Size = new System.Drawing.Size(80, 24);
			this.m_btnStart.TabIndex = 0;
			this.m_btnStart.Text = HiddenStrings.ResourceStrings.GetString(2242);
			this.m_btnStart.Click += new System.EventHandler(this.OnStartButtonClicked);
			this.m_propertyGrid.CommandsVisibleIfAvailable = true;
			this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_propertyGrid.LargeButtons = false;
			this.m_propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.m_propertyGrid.Location = new System.Drawing.Point(0, 0);
			this.m_propertyGrid.Name = HiddenStrings.ResourceStrings.GetString(2256);
			this.m_propertyGrid.Size = new System.Drawing.Size(458, 263);
			this.m_propertyGrid.TabIndex = 3;
			this.m_propertyGrid.Text = HiddenStrings.ResourceStrings.GetString(2284);
			this.m_propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.m_propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_btnPause;
			this.ClientSize = new System.Drawing.Size(458, 319);
			this.Controls.Add(this.m_propertyGrid);
			this.Controls.Add(this.m_panel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = HiddenStrings.ResourceStrings.GetString(2314);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = HiddenStrings.ResourceStrings.GetString(2356);
			this.m_panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnStartButtonClicked(object sender, System.EventArgs e) 
		{
			// UpdateControl enables this button only in Stopped or Paused, so the else branch
			// normally handles Paused and resumes the run instead of restarting it.
			if (this.m_simulator.CurrentState == DrameTix.Simulation.SimulatorState.Stopped) 
			{
				this.m_simulator.Start(false);
			}
			 else 
			{
				this.m_simulator.Continue();
			}
		}

		
		/// <summary>
		/// Reached from m_btnMinimize, which UpdateControl enables only while Running.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void OnPauseButtonClicked(object sender, System.EventArgs e) 
		{
			this.m_simulator.Pause();
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnStopButtonClicked(object sender, System.EventArgs e) 
		{
			this.m_simulator.Stop(false);
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnSimulatorEnterSimulation(object sender, System.EventArgs e) 
		{
			// Simulator events may arrive on another thread. Invoke re-runs this handler
			// synchronously on the form's thread, where InvokeRequired is false and UpdateControl
			// can touch the controls.
			if (this.InvokeRequired) 
			{
				System.EventHandler handler = new System.EventHandler(this.OnSimulatorEnterSimulation);
				object[] args = new object[ 2 ];
				args[0] = sender;
				args[1] = e;
				this.Invoke(handler, args);
				return;
			}
			this.UpdateControl();
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnSimulatorExitSimulation(object sender, System.EventArgs e) 
		{
			// Same thread hop as in OnSimulatorEnterSimulation, for the same reason.
			if (this.InvokeRequired) 
			{
				System.EventHandler handler = new System.EventHandler(this.OnSimulatorExitSimulation);
				object[] args = new object[ 2 ];
				args[0] = sender;
				args[1] = e;
				this.Invoke(handler, args);
				return;
			}
			this.UpdateControl();
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnSimulatorStateChanged(object sender, System.EventArgs e) 
		{
			// Same thread hop as in OnSimulatorEnterSimulation, for the same reason.
			if (this.InvokeRequired) 
			{
				System.EventHandler handler = new System.EventHandler(this.OnSimulatorStateChanged);
				object[] args = new object[ 2 ];
				args[0] = sender;
				args[1] = e;
				this.Invoke(handler, args);
				return;
			}
			this.UpdateControl();
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateControl() 
		{
			// In Stopped, only Start is enabled. In Running, m_btnMinimize (pause) and Stop are
			// enabled. In Paused, Start (with a different resource text) and Stop are enabled. Any
			// other state leaves the buttons as they were.
			switch (this.m_simulator.CurrentState) {
			case DrameTix.Simulation.SimulatorState.Stopped:
				this.m_btnStart.Enabled = true;
				this.m_btnMinimize.Enabled = false;
				this.m_btnStop.Enabled = false;
				this.m_btnStart.Text = HiddenStrings.ResourceStrings.GetString(2242);
				break;
			case DrameTix.Simulation.SimulatorState.Running:
				this.m_btnStart.Enabled = false;
				this.m_btnMinimize.Enabled = true;
				this.m_btnStop.Enabled = true;
				this.m_btnStart.Text = HiddenStrings.ResourceStrings.GetString(2242);
				break;
			case DrameTix.Simulation.SimulatorState.Paused:
				this.m_btnStart.Enabled = true;
				this.m_btnMinimize.Enabled = false;
				this.m_btnStop.Enabled = true;
				this.m_btnStart.Text = HiddenStrings.ResourceStrings.GetString(2396);
				break;
			}
		}

		DrameTix.Simulation.Simulator m_simulator;
		System.Windows.Forms.Panel m_panel;
		System.Windows.Forms.Button m_btnStart;
		System.Windows.Forms.Button m_btnPause;
		System.Windows.Forms.PropertyGrid m_propertyGrid;
		System.Windows.Forms.Button m_btnMinimize;
		System.Windows.Forms.Button m_btnStop;
		System.ComponentModel.Container m_components;
	}

}
