// Stands in for MAUI's XAML compiler: InitializeComponent builds the page from its embedded .xaml at run time.
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Maui.Controls;

public class Element
{
	static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
	static readonly Assembly Assembly = typeof(Element).Assembly;

	protected void InitializeComponent() => Fill(this, Assembly.GetManifestResourceNames()
		.Select(name => XElement.Load(Assembly.GetManifestResourceStream(name)!))
		.First(root => (string?)root.Attribute(X + "Class") == GetType().FullName));

	void Fill(object target, XElement element)
	{
		foreach (var attribute in element.Attributes())
			if (attribute.Name == X + "Name") GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(this, target);
			else if (target.GetType().GetProperty(attribute.Name.LocalName) is { } property) property.SetValue(target, Value(property.PropertyType, attribute.Value, element));
		// Property elements such as Grid.RowDefinitions are skipped, whereas MAUI's XAML sets
		// them; any other child must be a type in Microsoft.Maui.Controls.
		foreach (var child in element.Elements().Where(child => !child.Name.LocalName.Contains('.')))
		{
			var item = Activator.CreateInstance(Assembly.GetType("Microsoft.Maui.Controls." + child.Name.LocalName)!)!;
			Fill(item, child);
			if (target.GetType().GetMethod("Add") is { } add) add.Invoke(target, [item]);
			else target.GetType().GetProperty("Content")!.SetValue(target, item);
		}
	}

	static object? Value(Type type, string text, XElement element)
	{
		if (text.StartsWith("{DataTemplate "))
		{
			var name = text[14..^1].Split(':');
			return new DataTemplate(Assembly.GetType(element.GetNamespaceOfPrefix(name[0])!.NamespaceName["clr-namespace:".Length..] + "." + name[1])!);
		}
		return type == typeof(string) ? text : type.IsEnum ? Enum.Parse(type, text) : type.GetMethod("Parse", [typeof(string)])!.Invoke(null, [text]);
	}
}
