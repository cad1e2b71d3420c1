using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using CharMapMe.PluginsInterfaces;

namespace CharMapMe
{
    public static class Discovery
    {
        public static void DiscoverControlsGenerator(ContextMenu contextMenu, RoutedEventHandler callback)
        {
            var controlGeneratorInterface = typeof(IControlGenerator);

            var controlsGeneratorsTypes = Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.GetInterfaces()
                .Contains(controlGeneratorInterface));

            if (!controlsGeneratorsTypes.Any())
                return;

            var subItems = new List<MenuItem>();

            var m1 = contextMenu.Items[0] as MenuItem;

            foreach (var type in controlsGeneratorsTypes)
            {
                var attribute =
                    Attribute.GetCustomAttribute(type, typeof(ControlGeneratorAttribute)) as ControlGeneratorAttribute;

                if (attribute == null)
                    continue;

                MenuItem m2 = null;

                foreach (var x in subItems)
                {
                    if (x.Header.ToString() != attribute.Group) continue;

                    m2 = x;	// find the group
                    break;
                }

                if (m2 == null)
                {
                    m2 = new MenuItem { Header = attribute.Group };	// create a new group
                    subItems.Add(m2);
                }

                var m3 = new MenuItem { Header = attribute.Description, Tag = type.Name };
                m3.Click += callback;
                m2.Items.Add(m3);
            }

            // sort the submenus by group name...
            foreach (var item in subItems.OrderBy(mt => mt.Header.ToString()))
                m1.Items.Add(item);
        }

        public static void DiscoverImageExporter(ContextMenu contextMenu, RoutedEventHandler callback)
        {
            var charImageExportInterface = typeof(ICharImageExport);

            var imageGeneratorsTypes = Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.GetInterfaces()
                .Contains(charImageExportInterface));

            if (!imageGeneratorsTypes.Any())
                return;

            var m1 = contextMenu.Items[1] as MenuItem;

            foreach (var type in imageGeneratorsTypes)
            {
                var attribute =
                    Attribute.GetCustomAttribute(type, typeof(DescriptionAttribute)) as DescriptionAttribute;

                if (attribute == null)
                    continue;

                var m3 = new MenuItem { Header = attribute.Description, Tag = type.Name };
                m3.Click += callback;
                m1.Items.Add(m3);
            }
        }
    }
}
