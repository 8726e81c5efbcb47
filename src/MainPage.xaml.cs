/*
 * Code-behind for the start page: after loading its XAML, it binds the page to a new Convertitore
 * view model, which supplies every displayed value and command.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Converter.Static;
using Converter.Model;
using Converter.ViewModel;
using Converter.Res;

namespace Converter
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
            DataContext = new Convertitore();
        }
    }
}
