/*
 * Code-behind for the settings page, whose path Parametri.UrlSetting holds; it only loads its
 * XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace Converter.View
{
    public partial class Settaggi : PhoneApplicationPage
    {
        public Settaggi()
        {
            InitializeComponent();
        }
    }
}
