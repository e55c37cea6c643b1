/*
 * Builds a DataTemplate at run time that maps a view-model type to a view type, by formatting a
 * small XAML string and parsing it with a ParserContext whose prefixes vm and v point at each
 * type's CLR namespace and assembly.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace CropRecordsWPF
{
    public static class CRDataTemplate_Helper
    {
        // This function will allow you to load a Type into a specified DataTemplate, with x:Type vm: for binding a view model type to a View
        public static DataTemplate CreateTemplate(Type viewModelType, Type viewType)
        {
            // Doubled braces escape string.Format, so for types OrderViewModel and OrderView the
            // DataType reads {x:Type vm:OrderViewModel} and the body is a single v:OrderView
            // element.
            const string xamlTemplate =
                @"<DataTemplate DataType=""{{x:Type vm:{0}}}""><v:{1} /></DataTemplate>";

            string xaml = string.Format(
                xamlTemplate,
                viewModelType.Name,
                viewType.Name,
                viewModelType.Namespace,
                viewType.Namespace
            );

            // The mappings must exist before Parse; each ties a prefix to a CLR namespace in that
            // type's own assembly, so the two types may live in different assemblies.
            var context = new ParserContext();
            context.XamlTypeMapper = new XamlTypeMapper(Array.Empty<string>());
            context.XamlTypeMapper.AddMappingProcessingInstruction(
                "vm",
                viewModelType.Namespace,
                viewModelType.Assembly.FullName
            );
            context.XamlTypeMapper.AddMappingProcessingInstruction(
                "v",
                viewType.Namespace,
                viewType.Assembly.FullName
            );

            // The empty prefix is the WPF presentation namespace and x the XAML language
            // namespace; vm and v map to themselves so the mappings above resolve them.
            context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            context.XmlnsDictionary.Add("vm", "vm");
            context.XmlnsDictionary.Add("v", "v");

            return (DataTemplate)XamlReader.Parse(xaml, context);
        }
    }
}
