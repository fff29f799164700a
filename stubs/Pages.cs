// Stands in for the fields that MAUI's XAML compiler makes from x:Name; Element.InitializeComponent fills them.
namespace ALVETO;

public partial class MainPage
{
	StackLayout myStack = null!;
	Grid myGrid = null!;
}

public partial class Startup
{
	VerticalStackLayout startupStack = null!;
	Label loadLabel = null!;
	Image myGif = null!;
	Label alertLabel = null!;
}
