/*
 * Shell container whose structure comes entirely from its XAML markup.
 */
namespace ALVETO;

public partial class AppShell : Shell
{
	public AppShell()
	{
		InitializeComponent();
	}
}
