using System.Runtime.CompilerServices;
using System.Windows;
