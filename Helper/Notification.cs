/*
 * Holds a notification's title, message and expiry time as WPF dependency properties so they can
 * be bound in XAML. Title and message default to empty strings, and the constructor stamps the
 * expiry with the current time.
 */
using System;
using System.Windows;

namespace Helper
{
    public class Notification : DependencyObject
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(Notification), new PropertyMetadata(""));
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(Notification), new PropertyMetadata(""));
        /// <summary>
        /// The default is evaluated once at registration; each instance sets its own creation time.
        /// </summary>
        public static readonly DependencyProperty ExpiryProperty = DependencyProperty.Register("Expiry", typeof(DateTime), typeof(Notification), new PropertyMetadata(DateTime.Now));

        public Notification()
        {
            Expiry = DateTime.Now;
        }

        /// <summary>
        /// The CLR wrappers only forward to GetValue and SetValue; WPF bindings set dependency
        /// properties directly, so logic added here would be skipped.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public DateTime Expiry
        {
            get { return (DateTime)GetValue(ExpiryProperty); }
            set { SetValue(ExpiryProperty, value); }
        }

    }
}
