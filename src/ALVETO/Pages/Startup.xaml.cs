/*
 * Decides at launch whether to show the web content or send the user to download an update. When
 * the page appears, or when internet returns after a failed check, Initialization fetches a site
 * URL and version, gives the URL to Webhost and compares the version with the installed one. A
 * match, a missing version or a fetch error leads to MainPage. A mismatch shows an alert and a
 * button and then opens the download page.
 */
using System.Net.Http.Json;

namespace ALVETO;

public partial class Startup : ContentPage
{
	private bool isInternet = false;
	private NetworkAccess accessType = Connectivity.Current.NetworkAccess;
	private string serverUrl = "";
	private string serverVersion = "";


	public Startup()
	{
		InitializeComponent();

		// The handler stays attached until connectivity is lost after a check that saw internet,
		// and then it detaches and pushes a fresh page.
		Connectivity.ConnectivityChanged += ConnectivityChangedMethod;

	}


	protected override void OnAppearing()
	{
		base.OnAppearing();

		MainThread.BeginInvokeOnMainThread(async () =>
		{
			await Initialization();
		});


	}

	private async Task<Dictionary<string, string>> GetCurrentUrlAndVersion()
	{

		HttpClient client = new HttpClient();
		Dictionary<string, string> result = new Dictionary<string, string>();
		// The endpoint comes from the apiUrl preference, with a built-in fallback, and any network
		// or JSON error propagates to Initialization.
		Dictionary<string, string>? socketData = await client
			.GetFromJsonAsync<Dictionary<string, string>>(
				Preferences.Default.Get("apiUrl", "https://api.example")
			);


		// A null body yields an empty dictionary, which Initialization treats the same as a
		// missing version.
		if (socketData is not null)
		{
			string appVersion = socketData.GetValueOrDefault<string, string>("appVersion", "");
			string newUrl = socketData.GetValueOrDefault<string, string>("niceUrl", "");


			result.Add("version", appVersion);
			result.Add("url", newUrl);

		}



		return result;
	}


	//Изменения состояния сети
	private async void ConnectivityChangedMethod(object? sender, ConnectivityChangedEventArgs e)
	{
		accessType = e.NetworkAccess;

		if (accessType == NetworkAccess.Internet)
		{
			// Initialization runs again only after a check that saw no internet, so repeated
			// Internet events do nothing.
			if (!isInternet) await Initialization();
		}
		else if (isInternet)
		{
			// The handler detaches first because the new Startup subscribes its own handler in its
			// constructor, and only that page should react.
			Connectivity.ConnectivityChanged -= ConnectivityChangedMethod;
			await Navigation.PushAsync(new Startup());
		}



	}

	//Переход на страницу по ссылке для скачивания обновления приложения
	private async Task goUpdate(string serverUrl)
	{
		// Waits two seconds so the user can read the alert before the browser opens.
		await Task.Delay(2000);

		Uri uri = new Uri(serverUrl + "/download");

		await Browser.Default.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
	}

	//Инициализация стартового интерфейса
	private async Task Initialization()
	{

		//Получение данных об актуальной версии и ссылке на сервер
		Dictionary<string, string> socketData;
		bool appUpdateExists = false;

		if (accessType != NetworkAccess.Internet)
		{
			isInternet = false;
			alertLabel.Text = "Проверьте соединение с интернетом! Ошибка при загрузке данных. При подключении интернета, приложение запустится автоматически";
			alertLabel.IsVisible = true;
			return;
		}
		else
		{
			isInternet = true;
			alertLabel.IsVisible = false;
			try
			{
				try
				{
					socketData = await this.GetCurrentUrlAndVersion();
				}
				catch (Exception e)
				{
					throw new Exception("Ошибка загрузки данных с сервера");
				}


				serverUrl = socketData.GetValueOrDefault<string, string>("url", "");
				// An empty URL leaves Webhost's earlier view in place, and that view is null on
				// first launch.
				if (serverUrl is not null && serverUrl is not "")
				{
					Webhost.create(serverUrl);
				}

				serverVersion = socketData.GetValueOrDefault<string, string>("version", "");
				if (serverVersion is not null && serverVersion is not "")
				{


					// This is an exact string comparison, so any textual difference, such as 1.0
					// against 1.0.0, counts as an update.
					if (VersionTracking.Default.CurrentVersion.ToString() == serverVersion)
					{

						appUpdateExists = false;
					}
					else
					{

						appUpdateExists = true;
					}
				}
				else
				{
					throw new Exception("Ошибка загрузки данных с сервера");
				}

			}

			catch (Exception e)
			{
				// Any failure counts as no update, so the app goes on to MainPage instead of
				// stopping here.
				appUpdateExists = false;
			}


		}
		//Изменения в интерфейсе страницы программно
		MainThread.BeginInvokeOnMainThread(async () =>
		{
			//В зависимости от наличия обновления переходим на другие экраны
			if (appUpdateExists is not true)
			{
				if (isInternet is false) return;
				await Navigation.PushAsync(new MainPage());
			}
			else
			{
				if (serverUrl is not null && serverUrl is not "")
				{
					alertLabel.Text = "Необходимо загрузить обновление! Сейчас вы будете перенаправлены на страницу скачивания новой версии приложения.";
					alertLabel.IsVisible = true;

					//добавление кнопки обновления
					var updateButton = new Button();
					updateButton.Text = "Обновить приложение";
					updateButton.TextColor = Color.FromArgb("#000000");

					// Lets the user open the download page again after the automatic redirect.
					updateButton.Clicked += Button_Clicked;

					updateButton.Margin = 30;

					startupStack.Children.Add(updateButton);

					await goUpdate(serverUrl);
				}

			}


		});
	}

	//Если вдруг кнопка была нажата
	private async void Button_Clicked(object sender, EventArgs e)
	{
		if (serverUrl is null || serverUrl is "") return;

		await goUpdate(serverUrl);
	}
}
