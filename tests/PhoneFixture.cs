using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using FormsWithCocosSharp.Helpers;
using PhoneStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets its own settings folder and its own loopback port for the server.
public abstract class PhoneFixture
{
	protected readonly string DataFolder = Directory.CreateTempSubdirectory().FullName;
	protected readonly int Port;

	protected PhoneFixture()
	{
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Port);
	}

	// Starts the app as the device does, through its MainLauncher activity.
	protected Phone Start(out string screen)
	{
		var phone = new Phone();
		screen = phone.Start();
		return phone;
	}

	// Starts the app with a nickname saved, so that it opens on the menu.
	protected Phone StartOnMenu(out string screen)
	{
		Settings.pseudoSettings = "bob";
		return Start(out screen);
	}
}
