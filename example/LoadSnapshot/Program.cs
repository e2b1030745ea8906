// The library's example: it plays the host program. It reads a snapshot file and Name=Value options, runs the work MSSQL
// registers for before the first load, loads the snapshot through the model load service registered for MSSQL and prints
// the model: one line per tree item, indented by level, with its type, item type and name; under it its properties and
// dependencies; then the load messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.MSSQL.Declarations.Model;
using Quest.Schema.MSSQL.ModelLoad;
using Quest.Shared;
using Header = Quest.Schema.MSSQL.Interfaces.Options.Snapshot.Header;
using LoadOptions = Quest.Schema.MSSQL.Interfaces.Options.Model.Load;
using CommonLoadOptions = Quest.Schema.Common.Interfaces.CommonOptions.Model.Load;

internal static class Program
{
    /// <summary>
    /// Returns 2 without loading when no snapshot path is given, and 0 after printing. An unknown
    /// option or header name, an unparsable value or an unreadable file raises an exception out of
    /// Main.
    /// </summary>
    private static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: LoadSnapshot <snapshot.json> [Option=Value ...]");
            return 2;
        }
        var options = new OptionsStorage();
        foreach (var argument in args.Skip(1))
        {
            // The split stops at the first '=', so "Name=a=b" sets Name to "a=b". An argument with
            // no '=' passes the text "true", which suits bool options such as StoreInMemory.
            var parts = argument.Split('=', 2);
            // The MSSQL load options are searched before the common ones, and the first
            // case-insensitive name match wins.
            options.Set(FindOption(parts[0], typeof(LoadOptions), typeof(CommonLoadOptions)), parts.Length > 1 ? parts[1] : "true");
        }

        // GlobalServices.Get creates a non-abstract service with a parameterless constructor on
        // first use and throws for any other unregistered type, so registrations must be made
        // before the lookups below.
        DependencyInjectionInitializer.Initialize();
        GlobalServices.Get<PreInitializationService>(ProviderPlatforms.MSSQL).Run(null);
        var service = GlobalServices.Get<ModelLoadService>(ProviderPlatforms.MSSQL);
        // The friendly name is the file name without its extension: "db1.json" gives "db1". Only
        // this one snapshot is passed.
        var model = service.Create(new Callback(), new FriendlyName(Path.GetFileNameWithoutExtension(args[0])),
            new[] { ReadSnapshot(args[0]) }, null, options);

        // Printing starts at the root's children, so the level 1 root itself is never printed.
        foreach (var item in model.Tree.Children)
            Print(model, item);
        foreach (var message in model.LoadMessages)
            Console.WriteLine("message: " + message);
        return 0;
    }

    private sealed class Callback : ICallBack
    {
        public bool IsAborted
        {
            // Never asks to abort, so the load always runs to its end.
            get { return false; }
        }
    }

    /// <summary>Reads a snapshot file: {"Header": {name: value}, "Scripts": {script: [{field: value}, ...]}}.</summary>
    private static SchemaSnapshot ReadSnapshot(string path)
    {
        // "Header" is required: GetProperty throws KeyNotFoundException without it. "Scripts" is
        // optional.
        using var document = JsonDocument.Parse(File.ReadAllText(path));
        var snapshot = new SchemaSnapshot();
        foreach (var entry in document.RootElement.GetProperty("Header").EnumerateObject())
            snapshot.Metadata.Set(FindOption(entry.Name, typeof(Header)), ToValue(entry.Value));
        if (document.RootElement.TryGetProperty("Scripts", out var scripts))
        {
            foreach (var script in scripts.EnumerateObject())
            {
                // Script names are matched case-insensitively by SchemaSnapshot, so a later script
                // whose name differs only by case replaces an earlier one. A row with a repeated
                // field name makes ToDictionary throw.
                snapshot.SetRows(script.Name, script.Value.EnumerateArray()
                    .Select(row => (IDictionary<string, object>)row.EnumerateObject().ToDictionary(field => field.Name, field => ToValue(field.Value)))
                    .ToList());
            }
        }
        return snapshot;
    }

    private static object ToValue(JsonElement value)
    {
        switch (value.ValueKind)
        {
            case JsonValueKind.String:
                return value.GetString();
            case JsonValueKind.Number:
                // Whole numbers that fit in a long become long (42 gives 42L), and others become
                // decimal (1.5 gives 1.5m). GetDecimal throws for values outside decimal's range,
                // such as 1e300.
                return value.TryGetInt64(out var integer) ? integer : (object)value.GetDecimal();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            // JSON null, arrays and objects all become null.
            default:
                return null;
        }
    }

    private static OptionInfo FindOption(string name, params Type[] catalogs)
    {
        // GetFields without FlattenHierarchy sees only static fields declared on each catalog type
        // itself, and fields that hold no OptionInfo are skipped.
        var option = catalogs.SelectMany(catalog => catalog.GetFields(BindingFlags.Public | BindingFlags.Static))
            .Select(field => field.GetValue(null)).OfType<OptionInfo>()
            .FirstOrDefault(info => string.Equals(info.Name, name, StringComparison.OrdinalIgnoreCase));
        if (option == null)
            throw new ArgumentException("Unknown option or header entry: " + name);
        return option;
    }

    private static void Print(ISingleModel model, ITreeItem<string> item)
    {
        // Level 2 items get no indent and each deeper level adds two spaces, so a level 4 item is
        // indented by four.
        var indent = new string(' ', (item.Level - 2) * 2);
        var type = SingleModelContext.Instance.GetMainType(item.TypeIndex);
        var obj = model.GetObject(item);
        // Prints the raw type index when no main type is known, and then the low 16 bits of the
        // index, so 0x00030005 prints 5. A status other than None is appended in parentheses.
        Console.WriteLine("{0}{1} {2} {3}{4}", indent, type != null ? type.Name : item.TypeIndex.ToString(), item.TypeIndex & 0xFFFF, item.Index,
            obj.TreeItemStatus != TreeItemStatus.None ? " (" + obj.TreeItemStatus + ")" : "");
        foreach (var property in obj.Properties)
            Console.WriteLine("{0}    {1} = {2}", indent, property.Key.Name, Format(property.Value.RawValue));
        foreach (var depend in obj.Depends.Above)
            Console.WriteLine("{0}    depends on {1}", indent, depend);
        foreach (var child in item.Children)
            Print(model, child);
    }

    private static string Format(object value)
    {
        if (value == null)
            return "null";
        // Byte arrays print as hex: {10, 11} gives "0x0A0B".
        if (value is byte[] bytes)
            return "0x" + Convert.ToHexString(bytes);
        // Strings are excluded here so they print as text, not as a list of characters. Other
        // collections recurse, as "[1, [2, 3]]".
        if (value is IEnumerable list && !(value is string))
            return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        // The invariant culture keeps 1.5m as "1.5" whatever the machine's locale.
        return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}
