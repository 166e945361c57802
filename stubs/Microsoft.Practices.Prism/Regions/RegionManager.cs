// Stand-in for Prism 4 regions (Microsoft.Practices.Prism.Regions, not served): only the members this project calls,
// and the RegionName attached property through which a shell shows the views registered with a region.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        /// <summary>Adds the view the delegate makes to the named region, now if it is shown, else when it is.</summary>
        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }

    /// <summary>Keeps view factories by region name; a ContentControl or ItemsControl becomes a region through RegionName.</summary>
    public class RegionManager : IRegionManager
    {
        private static readonly Dictionary<string, List<Func<object>>> Registry = new Dictionary<string, List<Func<object>>>();
        private static readonly Dictionary<string, List<WeakReference>> Hosts = new Dictionary<string, List<WeakReference>>();

        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            List<DependencyObject> live = new List<DependencyObject>();
            lock (Registry)
            {
                Get(Registry, regionName).Add(getContentDelegate);
                foreach (WeakReference host in Get(Hosts, regionName))
                {
                    if (host.Target is DependencyObject target)
                    {
                        live.Add(target);
                    }
                }
            }
            foreach (DependencyObject host in live)
            {
                AddView(host, getContentDelegate());
            }
            return this;
        }

        private static void OnRegionNameChanged(DependencyObject host, DependencyPropertyChangedEventArgs e)
        {
            string regionName = e.NewValue as string;
            if (string.IsNullOrEmpty(regionName))
            {
                return;
            }
            List<Func<object>> factories;
            lock (Registry)
            {
                Get(Hosts, regionName).Add(new WeakReference(host));
                factories = new List<Func<object>>(Get(Registry, regionName));
            }
            foreach (Func<object> factory in factories)
            {
                AddView(host, factory());
            }
        }

        private static void AddView(DependencyObject host, object view)
        {
            if (host is ItemsControl items)
            {
                items.Items.Add(view);
            }
            else if (host is ContentControl content)
            {
                content.Content = view;
            }
            else
            {
                throw new InvalidOperationException("A region must be a ContentControl or an ItemsControl.");
            }
        }

        private static List<TItem> Get<TItem>(Dictionary<string, List<TItem>> map, string key)
        {
            List<TItem> list;
            if (!map.TryGetValue(key, out list))
            {
                list = new List<TItem>();
                map[key] = list;
            }
            return list;
        }
    }

    /// <summary>Implemented by view-models that take part in region navigation.</summary>
    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
        void OnNavigatedTo(NavigationContext navigationContext);
    }

    /// <summary>Passed to INavigationAware; the callers read nothing from it.</summary>
    public class NavigationContext
    {
    }
}
