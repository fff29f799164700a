// Stands in for the Android device: Essentials' platform parts, plugged in through its own hooks.
using System.Collections.Concurrent;
using System.Reflection;

namespace ALVETO;

public class Device : IConnectivity, IBrowser, IDeviceDisplay, IFileSystem, IAppInfo, IPreferences
{
	readonly BlockingCollection<Action> mainThread = [];
	readonly ConcurrentDictionary<(string?, string), object?> preferences = [];
	public readonly ConcurrentQueue<Uri> Opened = [];

	public Device()
	{
		var thread = new Thread(() => { SynchronizationContext.SetSynchronizationContext(new MainContext(mainThread)); foreach (var action in mainThread.GetConsumingEnumerable()) action(); }) { IsBackground = true };
		thread.Start();
		Hook(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => Thread.CurrentThread == thread), (Action<Action>)mainThread.Add);
		Hook(typeof(Connectivity), "SetCurrent", this);
		Hook(typeof(Browser), "SetDefault", this);
		Hook(typeof(DeviceDisplay), "SetCurrent", this);
		Hook(typeof(FileSystem), "SetCurrent", this);
		Hook(typeof(AppInfo), "SetCurrent", this);
		Hook(typeof(Preferences), "SetDefault", this);
	}

	class MainContext(BlockingCollection<Action> queue) : SynchronizationContext
	{
		public override void Post(SendOrPostCallback callback, object? state) => queue.Add(() => callback(state));
	}

	static void Hook(Type type, string name, params object[] args) =>
		type.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, args);

	public NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;
	public IEnumerable<ConnectionProfile> ConnectionProfiles => [];
	public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged;

	public void Switch(NetworkAccess access)
	{
		NetworkAccess = access;
		mainThread.Add(() => ConnectivityChanged?.Invoke(this, new(access, ConnectionProfiles)));
	}

	public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
	{
		Opened.Enqueue(uri);
		return Task.FromResult(true);
	}

	public bool KeepScreenOn { get; set; }
	public DisplayInfo MainDisplayInfo => new(1080, 2400, 3, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
	/// <summary>
	/// This event ignores its handlers and is never raised, and MainDisplayInfo is fixed, unlike
	/// Essentials, which reports display changes.
	/// </summary>
	public event EventHandler<DisplayInfoChangedEventArgs>? MainDisplayInfoChanged { add { } remove { } }

	public string AppDataDirectory { get; } = Directory.CreateTempSubdirectory("ALVETO").FullName;
	public string CacheDirectory => AppDataDirectory;
	/// <summary>
	/// Both package-file calls return a null task here instead of reading from the app package as
	/// Essentials does.
	/// </summary>
	public Task<Stream> OpenAppPackageFileAsync(string filename) => default!;
	public Task<bool> AppPackageFileExistsAsync(string filename) => default!;

	public string VersionString => typeof(Device).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()!.InformationalVersion.Split('+')[0];
	public string BuildString => VersionString;
	public Version Version => default!;
	public string PackageName => typeof(Device).Assembly.GetName().Name!;
	public string Name => default!;
	public AppTheme RequestedTheme => default;
	public AppPackagingModel PackagingModel => default;
	public LayoutDirection RequestedLayoutDirection => default;
	public void ShowSettingsUI() { }

	public bool ContainsKey(string key, string? sharedName) => preferences.ContainsKey((sharedName, key));
	public void Remove(string key, string? sharedName) => preferences.TryRemove((sharedName, key), out _);
	/// <summary>
	/// Clear ignores sharedName and empties every container, whereas Preferences.Clear with a
	/// shared name clears only that container.
	/// </summary>
	public void Clear(string? sharedName) => preferences.Clear();
	public void Set<T>(string key, T value, string? sharedName) => preferences[(sharedName, key)] = value;
	public T Get<T>(string key, T defaultValue, string? sharedName) => preferences.TryGetValue((sharedName, key), out var value) ? (T)value! : defaultValue;
}
