/*
 * Fills context submenus from types in the running assembly. Types implementing IControlGenerator
 * go under the first menu item, grouped into sorted submenus. Types implementing ICharImageExport
 * go under the second menu item. Every added item carries the type's name in Tag and raises the
 * shared callback, so the handler can tell which type was picked. Types without the expected
 * attribute are skipped.
 */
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

            // The Where query is deferred, so Any and the foreach each rerun the interface check
            // over the fetched types.
            var controlsGeneratorsTypes = Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.GetInterfaces()
                .Contains(controlGeneratorInterface));

            if (!controlsGeneratorsTypes.Any())
                return;

            var subItems = new List<MenuItem>();

            // Expects the first menu item to be a MenuItem that will hold the group submenus.
            var createControlItem = contextMenu.Items[0] as MenuItem;

            foreach (var type in controlsGeneratorsTypes)
            {
                var attribute =
                    Attribute.GetCustomAttribute(type, typeof(ControlGeneratorAttribute)) as ControlGeneratorAttribute;

                if (attribute == null)
                    continue;

                MenuItem groupItem = null;

                // Groups are matched by header text. Two generators with Group "Buttons" end up as
                // two entries under one "Buttons" submenu.
                foreach (var subItem in subItems)
                {
                    if (subItem.Header.ToString() != attribute.Group) continue;

                    groupItem = subItem;	// find the group
                    break;
                }

                if (groupItem == null)
                {
                    groupItem = new MenuItem { Header = attribute.Group };	// create a new group
                    subItems.Add(groupItem);
                }

                // Tag holds the short type name, not the namespace-qualified one.
                var generatorItem = new MenuItem { Header = attribute.Description, Tag = type.Name };
                generatorItem.Click += callback;
                groupItem.Items.Add(generatorItem);
            }

            // sort the submenus by group name...
            foreach (var item in subItems.OrderBy(mt => mt.Header.ToString()))
                createControlItem.Items.Add(item);
        }

        public static void DiscoverImageExporter(ContextMenu contextMenu, RoutedEventHandler callback)
        {
            var charImageExportInterface = typeof(ICharImageExport);

            var imageGeneratorsTypes = Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.GetInterfaces()
                .Contains(charImageExportInterface));

            if (!imageGeneratorsTypes.Any())
                return;

            // Exporters are added directly under the second item, ungrouped and unsorted.
            var exportItem = contextMenu.Items[1] as MenuItem;

            foreach (var type in imageGeneratorsTypes)
            {
                var attribute =
                    Attribute.GetCustomAttribute(type, typeof(DescriptionAttribute)) as DescriptionAttribute;

                if (attribute == null)
                    continue;

                var exporterItem = new MenuItem { Header = attribute.Description, Tag = type.Name };
                exporterItem.Click += callback;
                exportItem.Items.Add(exporterItem);
            }
        }
    }
}
