// Stand-in for Telerik UI for WPF (not served), written from the project's callers: command, localization,
// theming/animation attached properties and the ParentOfType/FindChildByType tree helpers.
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }

    // 控件文字的本地化：子类按 key 给出文字，否则取 ResourceManager 中的资源
    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; }

        public ResourceManager ResourceManager { get; set; }

        public virtual string GetStringOverride(string key)
        {
            return ResourceManager == null ? null : ResourceManager.GetString(key);
        }
    }

    public static class StyleManager
    {
        /// <summary>
        /// The theme is only stored as a string and no styles are applied. Telerik's StyleManager
        /// restyles the element through its Theme property.
        /// </summary>
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached("Theme", typeof(string), typeof(StyleManager));

        public static string GetTheme(DependencyObject element)
        {
            return (string)element.GetValue(ThemeProperty);
        }

        public static void SetTheme(DependencyObject element, string value)
        {
            element.SetValue(ThemeProperty, value);
        }
    }

    public static class AnimationManager
    {
        /// <summary>
        /// The flag is inherited, but nothing in this stub reads it, so it turns off no animation
        /// as Telerik's AnimationManager does.
        /// </summary>
        public static readonly DependencyProperty IsAnimationEnabledProperty = DependencyProperty.RegisterAttached("IsAnimationEnabled", typeof(bool), typeof(AnimationManager),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        public static bool GetIsAnimationEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(IsAnimationEnabledProperty);
        }

        public static void SetIsAnimationEnabled(DependencyObject element, bool value)
        {
            element.SetValue(IsAnimationEnabledProperty, value);
        }
    }

    public static class VisualTreeExtensions
    {
        // 沿可视树（无可视父级时沿逻辑树）向上找第一个 T
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element;
            while (current != null)
            {
                DependencyObject parent = current is Visual || current is Visual3D ? VisualTreeHelper.GetParent(current) : null;
                current = parent ?? LogicalTreeHelper.GetParent(current);
                if (current is T)
                {
                    return (T)current;
                }
            }
            return null;
        }

        // 沿可视树向下（广度优先）找第一个 T
        public static T FindChildByType<T>(this DependencyObject element) where T : DependencyObject
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                int count = current is Visual || current is Visual3D ? VisualTreeHelper.GetChildrenCount(current) : 0;
                for (int i = 0; i < count; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(current, i);
                    if (child is T)
                    {
                        return (T)child;
                    }
                    queue.Enqueue(child);
                }
            }
            return null;
        }
    }
}
