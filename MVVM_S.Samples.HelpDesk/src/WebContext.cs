/*
 * Typed access to the application's web context: Current casts the shared base-class instance to
 * this type, so the cast throws if a different type is registered.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.ServiceModel.DomainServices.Client.ApplicationServices;

namespace MVVM_S.Samples.HelpDesk {
    public sealed class WebContext : WebContextBase {

        public WebContext() {
        }

        public static new WebContext Current {
            get {
                return ((WebContext)(WebContextBase.Current));
            }
        }
    }
}
