/*
 * Builds a WPF Grid that shows information about a contact, in one of three modes chosen by the
 * alerter mode string. In XML mode a markup template is filtered, its placeholders are filled, and
 * its elements become absolutely placed text, links, images and lists. In URL mode a WebBrowser is
 * pointed at a filled address. In TWS5 mode a JSON description or the contact's own data becomes
 * titled panels packed into a column grid. Every builder adds children to the one static grid
 * field, which BuildAlerterPanel resets before any builder runs and then returns.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using RaldaNo;
using DorsaLix;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Enums;
using QuabeNor.Extensions;
using QuabeNor.WindowsHook;
using System.Text.RegularExpressions;

namespace QuabeNor.Xaml
{
    /// <summary>
    /// Stateless apart from the two static fields, so every entry goes through the static
    /// BuildAlerterPanel and its private helpers.
    /// </summary>
    public class AlerterBuilder
    {
        /// <summary>
        /// Taken only by getContent, so template parsing and filtering run one call at a time.
        /// </summary>
        static readonly object _locker = new object();
        /// <summary>
        /// The panel being built. BuildAlerterPanel replaces it with a new Grid on each call, and
        /// the builder methods add their children to whatever instance it holds at that moment.
        /// </summary>
        static Grid _alerterPanelRoot = new Grid();

        /// <summary>
        /// Returns the filled grid, or null when any step throws. Width is taken from the alerter
        /// information in every mode; height is taken only in the XML and URL modes, so a TWS5 grid
        /// sizes to its rows.
        /// </summary>
        public static Grid BuildAlerterPanel(IAlerterInformation alerterInformation)
        {
            try
            {
                // The active speaker's contact wins; the base contact is used only when there is
                // no speaker. Tags are filled from this contact.
                var person = alerterInformation.Speaker?.GetContact() ?? alerterInformation.Contact.GetContact();
                var lastSpeaker = alerterInformation.LastSpeaker?.GetContact();
                // Must happen before any builder runs, because all the builders write into this
                // field instead of returning a control.
                _alerterPanelRoot = new Grid();
                // The mode is lower-cased, so "URL" and "url" match. Any value other than "url" or
                // "tws5" falls through to the XML builder, because "xml" shares its branch with
                // default.
                switch (alerterInformation.AlerterMode.ToLower())
                {
                    case "xml":
                    default:
                        string content = alerterInformation.Content;
                        if (!string.IsNullOrWhiteSpace(content))
                        {
                            buildAlerterXml(content,
                                alerterInformation.CurrentTokenGuid,
                                alerterInformation.CurrentServername,
                                alerterInformation.OwnerUser.User,
                                person,
                                lastSpeaker,
                                alerterInformation.IsLastNameFirst);
                        }
                        // The XML builder places children by margins only, so the grid needs this
                        // explicit height to clip them.
                        _alerterPanelRoot.Height = alerterInformation.Height;
                        break;
                    case "url":
                        string url = alerterInformation.AlerterUrl;
                        if (!string.IsNullOrWhiteSpace(url))
                        {
                            buildAlerterUrl(url,
                                alerterInformation.CurrentTokenGuid,
                                alerterInformation.CurrentServername,
                                alerterInformation.OwnerUser.User,
                                person,
                                lastSpeaker,
                                alerterInformation.IsLastNameFirst);
                        }
                        _alerterPanelRoot.Height = alerterInformation.Height; ;
                        break;
                    // The TWS5 builder reads its content, width and column count from the alerter
                    // information itself.
                    case "tws5":
                        buildAlerterTws5(alerterInformation);
                        break;
                }
                _alerterPanelRoot.Width = alerterInformation.Width;
                return _alerterPanelRoot;
            }
            catch (Exception ex)
            {
                // Everything thrown below, including a missing x or y attribute in a template,
                // ends here, and the caller receives null.
                CLogger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Fills the tags of the URL and shows that page in an embedded WebBrowser that takes up
        /// the whole grid.
        /// </summary>
        private static void buildAlerterUrl(string url, string tokenGuid, string servername, CContact user, CContact person, CContact lastSpeaker, bool isLastNameFirst)
        {
            // The empty-on-no-match flag is false here, so tags with no value are removed and the
            // rest of the address is kept.
            url = replaceTags(url, tokenGuid, servername, user, person, lastSpeaker, false, isLastNameFirst);

            var webbrowser = new System.Windows.Controls.WebBrowser();
            // EscapeUriString percent-encodes characters such as spaces that a filled value may
            // have added. The Uri constructor then requires an absolute address.
            webbrowser.Source = new Uri(Uri.EscapeUriString(url));
            _alerterPanelRoot.Children.Add(webbrowser);
        }

        /// <summary>
        /// Turns a markup template into positioned controls. Each descendant element named text,
        /// button, image or list becomes one control; other element names produce nothing. Each
        /// control is placed by its x and y attributes as a left and top margin in the single grid
        /// cell.
        /// </summary>
        private static void buildAlerterXml(string content, string tokenGuid, string servername, CContact user, CContact person, CContact lastSpeaker, bool isLastNameFirst)
        {
            CLogger.Info($"PersonGuid={person?.PersonGuid ?? ""}");

            // Drops elements whose direction or directory attributes do not fit this contact. On a
            // parse error it returns "[ERROR]", which the next Parse rejects, so BuildAlerterPanel
            // returns null.
            content = getContent(content, person);

            // Descendants walks nested elements at any depth in document order, so a wrapper
            // element is visited together with its children and later controls are drawn over
            // earlier ones.
            var descendants = XDocument.Parse(content).Root.Descendants();
            foreach (XElement element in descendants)
            {
                var elementName = element.Name.ToString().ToLower();

                FrameworkElement frameworkElement = null;

                // A flag attribute is on only when its value is exactly "1"; a missing attribute
                // or any other value means off.
                bool isBold = element.Attributes().Where(a => a.Name == "bold").Select(a => a.Value).FirstOrDefault() == "1";
                bool? returnEmptyIfNoMatch = element.Attributes().Where(a => a.Name == "emptyIfNoMatch").Select(a => a.Value).FirstOrDefault() == "1";
                switch (elementName)
                {
                    case "text":
                        // A text element's inner text is the template. The filled, trimmed result
                        // is also used as the tooltip, so a line cut off by the ellipsis can still
                        // be read in full.
                        var newText = replaceTags(element.Value, tokenGuid, servername, user, person, lastSpeaker, returnEmptyIfNoMatch.Value, isLastNameFirst);
                        frameworkElement = new MyTextBlock() { Text = newText?.Trim() };

                        (frameworkElement as MyTextBlock).ToolTip = newText?.Trim();
                        (frameworkElement as MyTextBlock).FontSize = 13;
                        (frameworkElement as MyTextBlock).Foreground = Brushes.Black;
                        (frameworkElement as MyTextBlock).TextTrimming = TextTrimming.CharacterEllipsis;
                        break;
                    case "button":
                        // A button can carry a web address, a command line and an Outlook contact
                        // reference. Each is percent-decoded and then filled with the
                        // empty-on-no-match rule, so a link that needs a missing value disappears.
                        string url = element.Attributes().Where(a => a.Name == "url").Select(a => a.Value).FirstOrDefault();
                        string exe = element.Attributes().Where(a => a.Name == "exe").Select(a => a.Value).FirstOrDefault();
                        string outlook = element.Attributes().Where(a => a.Name == "outlook").Select(a => a.Value).FirstOrDefault();

                        url = url == null ? null : Uri.UnescapeDataString(url);
                        exe = exe == null ? null : Uri.UnescapeDataString(exe);
                        outlook = outlook == null ? null : Uri.UnescapeDataString(outlook);

                        CLogger.Info("before replace URL=" + url);
                        url = replaceTags(url, tokenGuid, servername, user, person, lastSpeaker, true, isLastNameFirst);
                        // The command line is filled one argument at a time, so a value that
                        // contains spaces stays a single quoted argument.
                        exe = replaceTagsInArguments(exe, a => replaceTags(a, tokenGuid, servername, user, person, lastSpeaker, true, isLastNameFirst));
                        outlook = replaceTags(outlook, tokenGuid, servername, user, person, lastSpeaker, true, isLastNameFirst);

                        if (!string.IsNullOrWhiteSpace(url))
                        {
                            var valid = Uri.IsWellFormedUriString(url, UriKind.Absolute);
                            CLogger.Info("after replace URL=" + url + " / IsWellFormed=" + valid.ToString());

                            var index = url.IndexOf("?");
                            if (!valid && index > 0 && url.Length > index + 1)
                            {
                                url = url.Substring(0, index + 1) + System.Net.WebUtility.UrlEncode(url.Substring(index + 1));
                            }

                            valid = Uri.IsWellFormedUriString(url, UriKind.Absolute);
                            CLogger.Info("after replace URL=" + url + " / IsWellFormed=" + valid.ToString());
                        }

                        // Unlike the text branch, the button label reads emptyIfNoMatch again on
                        // its own, so a label with missing values can become empty while the
                        // button itself stays.
                        bool emptyIfNoMatch = element.Attributes().Where(a => a.Name == "emptyIfNoMatch").Select(a => a.Value).FirstOrDefault() == "1";

                        var display = replaceTags(element.Value, tokenGuid, servername, user, person, lastSpeaker, emptyIfNoMatch, isLastNameFirst);

                        // An Outlook reference takes priority: when it is present, the url and exe
                        // attributes are ignored and the click goes to the Outlook contact
                        // handler.
                        if (string.IsNullOrWhiteSpace(outlook))
                        {
                            // With no Outlook reference, no address and no command, the break
                            // leaves frameworkElement null, and no control is added for this
                            // element.
                            if (string.IsNullOrWhiteSpace(url) && string.IsNullOrWhiteSpace(exe))
                            {
                                break;
                            }

                            // The command line goes into Tag for alerterButton_Click to run on
                            // click. The NavigateUri is set only when the address is well formed,
                            // so a button can carry both a command and a link.
                            frameworkElement = new MyHyperlinkButton();
                            (frameworkElement as MyHyperlinkButton).Text = display;
                            (frameworkElement as MyHyperlinkButton).Tag = exe;
                            (frameworkElement as MyHyperlinkButton).NavigateUri = url != null && Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute) ? new Uri(url, UriKind.RelativeOrAbsolute) : null;
                            (frameworkElement as MyHyperlinkButton).Click += alerterButton_Click;
                            (frameworkElement as MyHyperlinkButton).FontSize = 12;
                            (frameworkElement as MyHyperlinkButton).FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal;
                            (frameworkElement as MyHyperlinkButton).TargetName = "_blank";
                            (frameworkElement as MyHyperlinkButton).Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 122, 204));
                            frameworkElement.HorizontalAlignment = HorizontalAlignment.Left;
                        }
                        else
                        {
                            // Tag holds the Outlook reference that alerterButtonOutlookClick sends
                            // on.
                            frameworkElement = new MyHyperlinkButton();
                            (frameworkElement as MyHyperlinkButton).Text = display ?? "Fiche Outlook";
                            (frameworkElement as MyHyperlinkButton).Tag = outlook;
                            (frameworkElement as MyHyperlinkButton).Click += alerterButtonOutlookClick;
                            (frameworkElement as MyHyperlinkButton).FontSize = 12;
                            (frameworkElement as MyHyperlinkButton).FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal;
                            (frameworkElement as MyHyperlinkButton).TargetName = "_blank";
                            (frameworkElement as MyHyperlinkButton).Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 122, 204));
                            frameworkElement.HorizontalAlignment = HorizontalAlignment.Left;
                        }
                        break;
                    case "image":
                        // An image element's inner text is its address after tags are filled. With
                        // empty-on-no-match on, an address that needs a missing value becomes
                        // empty, and no image is made.
                        string imageUrl = replaceTags(element.Value, tokenGuid, servername, user, person, lastSpeaker, true, isLastNameFirst);
                        if (!string.IsNullOrWhiteSpace(imageUrl) && Uri.IsWellFormedUriString(imageUrl, UriKind.RelativeOrAbsolute))
                        {
                            frameworkElement = new System.Windows.Controls.Image();
                            (frameworkElement as System.Windows.Controls.Image).Source = new BitmapImage(new Uri(imageUrl));
                        }
                        break;
                    case "list":
                        // The url attribute names a JSON source for the list. It is decoded and
                        // filled without the empty rule, so tags with no value are removed.
                        string urllist = element.Attributes().Where(a => a.Name == "url").Select(a => a.Value).FirstOrDefault();

                        urllist = urllist == null ? null : Uri.UnescapeDataString(urllist);

                        urllist = replaceTags(urllist, tokenGuid, servername, user, person, lastSpeaker, false, isLastNameFirst);

                        if (!string.IsNullOrWhiteSpace(urllist))
                        {
                            frameworkElement = new ScrollViewer();
                            var itemsControl = new ItemsControl();
                            // The download runs on a worker task, so building the panel does not
                            // wait for it. The list fills in later through the captured
                            // ItemsControl, whose font size comes from the element's size
                            // attribute or defaults to 12.
                            Task.Factory.StartNew(() => runList(itemsControl, urllist, element.Attribute("size") != null ? double.Parse(element.Attribute("size").Value) : 12, isBold));
                            (frameworkElement as ScrollViewer).VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                            (frameworkElement as ScrollViewer).HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
                            (frameworkElement as ScrollViewer).Content = itemsControl;
                            (frameworkElement as ScrollViewer).HorizontalAlignment = HorizontalAlignment.Stretch;
                        }

                        break;
                }

                // These settings apply to every kind of control, so the left-and-top margin set
                // below acts as an absolute position within the grid.
                if (frameworkElement != null)
                {
                    frameworkElement.HorizontalAlignment = HorizontalAlignment.Left;
                    frameworkElement.VerticalAlignment = VerticalAlignment.Top;

                    // The font family is set through reflection so that any control type with a
                    // FontFamily property gets it. The bold flag picks the "FontMedium" resource
                    // instead of "FontBook"; types without the property, such as Image, are
                    // skipped.
                    var info = frameworkElement.GetType().GetProperty("FontFamily");
                    if (info != null)
                    {
                        info.SetValue(frameworkElement, isBold ? XamlTools.GetResource<FontFamily>("FontMedium") : XamlTools.GetResource<FontFamily>("FontBook"));
                    }

                    // Only Control-derived elements take the size attribute; for others the
                    // attribute is ignored.
                    if (element.Attribute("size") != null && frameworkElement is Control)
                    {
                        (frameworkElement as Control).FontSize = double.Parse(element.Attribute("size").Value);
                    }

                    // Every element that produced a control must have x and y. A missing one
                    // throws here, which aborts the whole panel through BuildAlerterPanel's catch.
                    var x = double.Parse(element.Attribute("x").Value);
                    var y = double.Parse(element.Attribute("y").Value);
                    frameworkElement.Margin = new Thickness(x, y, 0, 0);
                    if (element.Attribute("width") != null)
                    {
                        frameworkElement.Width = double.Parse(element.Attribute("width").Value);
                    }

                    if (element.Attribute("height") != null)
                    {
                        frameworkElement.Height = double.Parse(element.Attribute("height").Value);
                    }

                    // Children are added in template order, so when margins overlap, a later
                    // element is drawn on top.
                    _alerterPanelRoot.Children.Add(frameworkElement);
                }
            }
        }
        
        /// <summary>
        /// Passes the stored Outlook reference to the messenger channel; opening the contact is
        /// left to whoever handles that message.
        /// </summary>
        private static void alerterButtonOutlookClick(object sender, RoutedEventArgs e)
        {
            var path = (string)(sender as MyHyperlinkButton).Tag;
            CLogger.Info("Alerter - open Outlook contact : " + path);
            CMessengerManager.OUTLOOKCONTACTOPEN.Send(path);
        }

        /// <summary>
        /// Returns the template as an XML string with the elements that do not apply removed.
        /// Elements are dropped by their direction attribute and, when a person is given, by their
        /// directory attribute.
        /// </summary>
        private static string getContent(string content, CContact person, CGenericConnection connection = null)
        {
            lock (_locker)
            {
                try
                {
                    // Every "&" is escaped before parsing, so raw ampersands in addresses do not
                    // break the XML. A literal "&amp;" therefore becomes "&amp;amp;", and
                    // replaceTags turns it back into "&" later.
                    var document = XDocument.Parse(replaceInvalidXmlCharacters(content));

                    // With a connection, an incoming call removes the "out" elements and an
                    // outgoing call removes the "in" elements; elements marked "both" or unmarked
                    // remain.
                    if (connection != null)
                    {
                        if (connection.m_connectionDirection == EConnectionDirection.In)
                        {
                            document.Descendants().Where(e => (string)e.Attribute("direction") == "out").Remove();
                        }

                        if (connection.m_connectionDirection == EConnectionDirection.Out)
                        {
                            document.Descendants().Where(e => (string)e.Attribute("direction") == "in").Remove();
                        }
                    }
                    else
                    {
                        // buildAlerterXml calls this without a connection, which takes this
                        // branch: every element marked in, out or both is removed, and only
                        // unmarked elements survive.
                        document.Descendants().Where(e => (string)e.Attribute("direction") == "out").Remove();
                        document.Descendants().Where(e => (string)e.Attribute("direction") == "in").Remove();
                        document.Descendants().Where(e => (string)e.Attribute("direction") == "both").Remove();
                    }

                    if (person != null)
                    {
                        // The matches are copied to an array before the loop, because removing
                        // elements while a query still walks the document would change what it
                        // enumerates.
                        var nodesForRemove = document.Descendants().Where(e => (string)e.Attribute("directory") != null).ToArray();

                        foreach (var item in nodesForRemove)
                        {
                            var directoryCodes = item.Attribute("directory").Value.Split(',').Select(s => s.Trim().ToLower()).ToArray();
                            var directoriesNames = person.MergedInfos.DirectoriesNames.Select(d => d.ToLower()).ToArray();
                            // A code matches when any of the person's directory names contains it
                            // as a substring, ignoring case. For example, directory="crm, ldap"
                            // keeps the element for a person in "LDAP-Main".
                            if (!directoryCodes.Any(cd => directoriesNames.Any(d => d.Contains(cd))))
                            {
                                // An element with no matching code is kept only when its list
                                // includes "none" and the person belongs to no directory at all.
                                // Removing an element also removes everything nested in it.
                                if (!directoryCodes.Contains("none") || directoriesNames.Length != 0)
                                {
                                    item.Remove();
                                }
                            }
                        }
                    }

                    content = document.ToString();
                    return content;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);

                    // The caller parses this marker again; since it is not XML, that parse throws.
                    return "[ERROR]";
                }
            }
        }

        /// <summary>
        /// Escapes every ampersand, including those that already begin an entity.
        /// </summary>
        private static string replaceInvalidXmlCharacters(string text)
        {
            if (text != null)
            {
                text = text.Replace("&", "&amp;");
            }
            return text;
        }

        private static string replaceValidXmlCharacters(string text)
        {
            if (text != null)
            {
                text = text.Replace("&amp;", "&");
            }
            return text;
        }

        /// <summary>
        /// Runs on a worker thread. It downloads a JSON array, then builds one control per entry on
        /// the UI thread. Each entry has an "image" address or a "text" value, an optional "title"
        /// used as a tooltip for images, and an optional "url" opened on click.
        /// </summary>
        private static void runList(ItemsControl itemsControl, string url, double itemSize = 12, bool isBold = false)
        {
            try
            {
                // This is a blocking download, which is why the caller starts it on a separate
                // task.
                var wc = new WebClient();
                var json = wc.DownloadString(url);
                // A reply that starts with "error", in any case, is treated as a failure: it is
                // logged by the catch below, and the list stays empty.
                if (json.ToLower().StartsWith("error"))
                {
                    throw new Exception(json);
                }
                if (!string.IsNullOrEmpty(json))
                {
                    // The reply must be a JSON array; an object or a plain value fails the cast
                    // and is logged.
                    var jArray = (JArray)JsonConvert.DeserializeObject(json);
                    if (jArray != null)
                    {
                        var list = new List<FrameworkElement>();
                        // WPF controls must be created and attached on the UI thread, so all
                        // control work is queued through the dispatcher helper. The download and
                        // parsing stay on the worker.
                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() =>
                        {
                            foreach (var childToken in jArray.Children())
                            {
                                FrameworkElement frameworkElement = null;
                                var jObj = ((JObject)childToken);

                                // An "image" key wins over "text". The Image control is created
                                // even when the address is not valid, in which case it shows
                                // nothing but still holds a row.
                                if (jObj["image"] != null)
                                {
                                    frameworkElement = new System.Windows.Controls.Image();
                                    var imageUri = jObj["image"].ToString();
                                    if (!string.IsNullOrWhiteSpace(imageUri) && Uri.IsWellFormedUriString(imageUri, UriKind.RelativeOrAbsolute))
                                    {
                                        (frameworkElement as System.Windows.Controls.Image).Source = new BitmapImage(new Uri(imageUri));
                                    }

                                    if (jObj["title"] != null)
                                    {
                                        frameworkElement.ToolTip = new TextBlock() { Text = jObj["title"].ToString(), FontSize = itemSize };
                                    }
                                }
                                else if (jObj["text"] != null)
                                {
                                    // Text entries get the same font choice as template text, with
                                    // the bold weight added, and each row is trimmed with an
                                    // ellipsis and a full-text tooltip.
                                    frameworkElement = new MyTextBlock() { Text = jObj["text"].ToString() };
                                    var info = frameworkElement.GetType().GetProperty("FontFamily");
                                    if (info != null)
                                    {
                                        info.SetValue(frameworkElement, isBold ? XamlTools.GetResource<FontFamily>("FontMedium") : XamlTools.GetResource<FontFamily>("FontBook"));
                                    }
                                    (frameworkElement as Control).FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal;
                                    (frameworkElement as MyTextBlock).TextTrimming = TextTrimming.CharacterEllipsis;
                                    (frameworkElement as MyTextBlock).ToolTip = jObj["text"].ToString();

                                    (frameworkElement as MyTextBlock).FontSize = itemSize;
                                }

                                if (frameworkElement != null)
                                {
                                    // Each row fills the list width with a 2-unit gap below it.
                                    frameworkElement.Margin = new Thickness(0, 0, 0, 2);
                                    frameworkElement.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    if (frameworkElement is Control)
                                    {
                                        (frameworkElement as Control).BorderThickness = new Thickness();
                                    }
                                    // The address is read again from the entry when the row is
                                    // clicked. Only http, https and mailto targets are passed to
                                    // the shell; any other target is only logged.
                                    if (jObj["url"] != null)
                                    {
                                        frameworkElement.Cursor = System.Windows.Input.Cursors.Hand;
                                        frameworkElement.MouseLeftButtonUp += (sender, e) =>
                                        {
                                            var target = jObj["url"].ToString();
                                            if (isWebAddress(target))
                                            {
                                                System.Diagnostics.Process.Start(target);
                                            }
                                            else
                                            {
                                                CLogger.Info("Alerter - ignored list url : " + target);
                                            }
                                        };
                                    }

                                    list.Add(frameworkElement);
                                }
                            }

                            // ItemsSource is assigned only when at least one row was built, so an
                            // empty array leaves the list as it is.
                            if (list.Count > 0)
                            {
                                itemsControl.ItemsSource = list;
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// True only for an absolute URI whose scheme is http, https or mailto. A relative path or
        /// a file path gives false.
        /// </summary>
        private static bool isWebAddress(string value)
        {
            return Uri.TryCreate(value, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto);
        }

        /// <summary>
        /// Runs the command line stored in the button's Tag. The first argument is the program, and
        /// the remaining ones are quoted again so that each reaches the program as one argument.
        /// </summary>
        private static void alerterButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var path = (string)(sender as MyHyperlinkButton).Tag;
                CLogger.Info("alerterButton_Click - open exe : " + path);
                if (!string.IsNullOrWhiteSpace(path))
                {
                    // The line is split into separate arguments here and rebuilt below.
                    var args = HookTools.CommandLineToArgs(path);
                    string newArgs = null;
                    // With only a program name, newArgs stays null, and the program starts without
                    // arguments.
                    if (args.Length > 1)
                    {
                        newArgs = string.Empty;
                        for (int i = 1; i < args.Length; i++)
                        {
                            newArgs += quoteArgument(args[i]) + " ";
                        }
                        newArgs = newArgs.Trim();
                    }
                    CLogger.Info("args[0] : " + args[0]);
                    CLogger.Info("newArgs : " + newArgs);

                    // Failures while starting the program, or while reading its exit code, are
                    // caught and logged below; nothing is shown to the user.
                    var exitCode = System.Diagnostics.Process.Start(args[0], newArgs).ExitCode;
                    CLogger.Info("exitCode : " + exitCode.ToString());
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces the tags of a command line in each of its arguments and quotes each one, so that
        /// a replaced value stays one argument; an argument left empty is dropped, and the line is
        /// empty when replacing its tags as a whole gives empty.
        /// </summary>
        static string replaceTagsInArguments(string command, Func<string, string> replace)
        {
            // The whole line is filled first. If that gives an empty result, as happens when a tag
            // has no value under the empty rule, the empty result is returned, and the line is
            // left out.
            string replaced = replace(command);
            if (string.IsNullOrWhiteSpace(replaced))
                return replaced;
            // The unfilled line is split and each argument is filled alone. For example, app.exe
            // [-Lastname-] with "Le Roy" gives "app.exe" "Le Roy". An argument that fills to empty
            // is dropped.
            return string.Join(" ", HookTools.CommandLineToArgs(command).Select(replace).Where(a => a.Length > 0).Select(quoteArgument));
        }

        /// <summary>
        /// Quotes an argument so that a command line gives it back as it is.
        /// </summary>
        static string quoteArgument(string argument)
        {
            // Backslashes before a quote are doubled and the quote is escaped, and trailing
            // backslashes are doubled so that they do not escape the closing quote. For example,
            // a"b gives "a\"b", and C:\dir\ gives "C:\dir\\".
            return "\"" + Regex.Replace(Regex.Replace(argument, @"(\\*)""", @"$1$1\"""), @"(\\+)\z", "$1$1") + "\"";
        }

        /// <summary>
        /// Fills "[-Name-]" placeholders from the contact, the current user and the connection
        /// data. Leftover placeholders are then either removed or, with
        /// returnEmptyIfNotAllReplaced, make the whole text empty. A null text stays null, and an
        /// exception returns the text as far as it got.
        /// </summary>
        static string replaceTags(string text, string TokenGuid, string servername, CContact user, CContact person, CContact lastSpeaker, bool returnEmptyIfNotAllReplaced, bool IsLastNameFirst)
        {
            try
            {
                // The contact and user tags are filled only when there is a contact. Without one,
                // only ServerName is filled, and the other tags are handled by the leftover rule
                // at the end.
                if (!string.IsNullOrWhiteSpace(text) && person != null)
                {
                    // This undoes the double escaping from getContent. A template holding "&amp;"
                    // is escaped to "&amp;amp;", parsed back to "&amp;", and becomes "&" here.
                    text = text.Replace("&amp;", "&");

                    text = replaceTag(text, "Firstname", person.Firstname, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "Lastname", person.Lastname, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "CompanyName", person.Company, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "Company", person.Company, returnEmptyIfNotAllReplaced);
                    // The current tick count is appended after an "&", so the picture address
                    // differs on every call.
                    text = replaceTag(text, "Picture", !string.IsNullOrEmpty(person.Picture) ? person.Picture + "&" + DateTime.Now.Ticks.ToString() : null, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "DisplayName", person.Firstname + " " + person.Lastname, returnEmptyIfNotAllReplaced);

                    // Phone numbers are matched by key prefix, and the first match wins. For
                    // example, a key "work2" fills WorkPhone when no earlier key starts with
                    // "work".
                    if (person.Phones != null && person.Phones.Count > 0)
                    {
                        text = replaceTag(text, "AssistantPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("assistant")).Select(p => p.Value).FirstOrDefault(),
                            returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "StandardPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("standard")).Select(p => p.Value).FirstOrDefault(),
                            returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "WorkPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("work")).Select(p => p.Value).FirstOrDefault(),
                            returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MobilePhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("mobile")).Select(p => p.Value).FirstOrDefault(),
                            returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "HomePhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("home")).Select(p => p.Value).FirstOrDefault(),
                            returnEmptyIfNotAllReplaced);

                        // These are alternative names for the work, mobile and home numbers.
                        text = replaceTag(text, "ProfessionalPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("work")).Select(p => p.Value).FirstOrDefault(),
                            returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "GsmPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("mobile")).Select(p => p.Value).FirstOrDefault(),
                            returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "PersonalPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("home")).Select(p => p.Value).FirstOrDefault(),
                            returnEmptyIfNotAllReplaced);
                    }

                    // Emails can be named two ways: Emails[0] fills both [-Email0-], counted from
                    // zero, and [-Mail1-], counted from one.
                    if (person.Emails != null)
                    {
                        for (int i = 0; i < person.Emails.Count; i++)
                        {
                            text = replaceTag(text, "Email" + i.ToString(), person.Emails[i].Value, returnEmptyIfNotAllReplaced);
                            text = replaceTag(text, "Mail" + (i + 1).ToString(), person.Emails[i].Value, returnEmptyIfNotAllReplaced);
                        }
                    }

                    // Urls are counted from zero, and the plain [-Url-] tag takes the first url.
                    if (person.Urls != null && person.Urls.Count > 0)
                    {
                        for (int i = 0; i < person.Urls.Count; i++)
                        {
                            text = replaceTag(text, "Url" + i.ToString(), person.Urls[i].Value, returnEmptyIfNotAllReplaced);
                        }

                        text = replaceTag(text, "Url", person.Urls[0].Value, returnEmptyIfNotAllReplaced);
                    }

                    if (person.Addresses != null)
                    {
                        for (int i = 0; i < person.Addresses.Count; i++)
                        {
                            text = replaceTag(text, "Address" + i.ToString(), person.Addresses[i].Value, returnEmptyIfNotAllReplaced);
                        }
                    }

                    // Each custom field can be named three ways: by index as Custom, by index as
                    // Private, or by its own label.
                    if (person.Customs != null)
                    {
                        for (int i = 0; i < person.Customs.Count; i++)
                        {
                            text = replaceTag(text, "Custom" + i.ToString(), person.Customs[i].Value, returnEmptyIfNotAllReplaced);
                            text = replaceTag(text, person.Customs[i].Label, person.Customs[i].Value, returnEmptyIfNotAllReplaced);
                            text = replaceTag(text, "Private" + i.ToString(), person.Customs[i].Value, returnEmptyIfNotAllReplaced);
                        }
                    }

                    // UserGuid takes the contact's Guid, while PersonGuid and ContactGuid both
                    // take its PersonGuid.
                    text = replaceTag(text, "UserGuid", person.Guid, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "PersonGuid", person.PersonGuid, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "ContactGuid", person.PersonGuid, returnEmptyIfNotAllReplaced);

                    // The "My" tags describe the signed-in user. They are filled only when that
                    // user is known; without one they fall to the leftover rule.
                    if (user != null)
                    {
                        text = replaceTag(text, "MyFirstname", user.Firstname, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MyLastname", user.Lastname, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MyCompany", user.Company, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MyUserGuid", user.Guid, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MyPersonGuid", user.PersonGuid, returnEmptyIfNotAllReplaced);

                        // The session token is filled only when a user is known.
                        text = replaceTag(text, "MyTokenGuid", TokenGuid, returnEmptyIfNotAllReplaced);

                        // MyDevice takes the number of the user's first device.
                        if (user.Devices != null && user.Devices.Count > 0 && user.Devices[0] != null)
                        {
                            var devicePhone = user.Devices[0];
                            text = replaceTag(text, "MyDevice", devicePhone.Number, returnEmptyIfNotAllReplaced);
                        }

                        if (user.Phones != null)
                        {
                            // Only the first phone of type Gsm is used. When there is none,
                            // [-MyGsmPhone-] is left for the leftover rule.
                            var phone = user.Phones.Where(p => p.Type == EContactInfoType.Gsm).Select(p => p.Value).FirstOrDefault();
                            if (phone != null)
                            {
                                text = replaceTag(text, "MyGsmPhone", phone, returnEmptyIfNotAllReplaced);
                            }
                        }

                        if (user.Emails != null && user.Emails.Count > 0 && user.Emails[0] != null)
                        {
                            text = replaceTag(text, "MyEmail", user.Emails[0].Value, returnEmptyIfNotAllReplaced);
                        }

                        if (user.Customs != null)
                        {
                            for (int i = 0; i < user.Customs.Count; i++)
                            {
                                text = replaceTag(text, "MyCustom" + i.ToString(), user.Customs[i].Value, returnEmptyIfNotAllReplaced);
                                text = replaceTag(text, "My" + user.Customs[i].Label, user.Customs[i].Value, returnEmptyIfNotAllReplaced);
                                text = replaceTag(text, "MyPrivate" + i.ToString(), user.Customs[i].Value, returnEmptyIfNotAllReplaced);
                            }
                        }

                        if (user.UserInfos != null)
                        {
                            text = replaceTag(text, "MyUsername", user.UserInfos.Username, returnEmptyIfNotAllReplaced);
                            text = replaceTag(text, "MyCulture", user.UserInfos.Culture, returnEmptyIfNotAllReplaced);
                        }

                        if (user.DirectoryInfos != null)
                        {
                            text = replaceTag(text, "MyExternalKey", user.DirectoryInfos.ExternalKey, returnEmptyIfNotAllReplaced);
                        }
                    }
                }

                // PhoneNumber and the second-party tags exist only when the contact is a generic
                // user, which carries a public number.
                if (!string.IsNullOrWhiteSpace(text) && person != null)
                {
                    if (person is CGenericUser genericUser)
                    {
                        text = replaceTag(text, "PhoneNumber", genericUser.m_publicUserNumber, returnEmptyIfNotAllReplaced);
                        if (lastSpeaker != null && lastSpeaker is CGenericUser genericUserLastSpeaker)
                        {
                            // The name order follows IsLastNameFirst. When both names are blank,
                            // the joined string is a single space, which counts as blank, so the
                            // public number is used instead.
                            var lastSpeakerFirstNameLastName = IsLastNameFirst == true ? lastSpeaker.Lastname + " " + lastSpeaker.Firstname : lastSpeaker.Firstname + " " + lastSpeaker.Lastname;
                            if (string.IsNullOrWhiteSpace(lastSpeakerFirstNameLastName))
                            {
                                lastSpeakerFirstNameLastName = genericUserLastSpeaker.m_publicUserNumber;
                            }
                            text = replaceTag(text, "Contact2DisplayName", lastSpeakerFirstNameLastName, returnEmptyIfNotAllReplaced);
                            text = replaceTag(text, "Contact2PhoneNumber", genericUserLastSpeaker.m_publicUserNumber, returnEmptyIfNotAllReplaced);
                        }
                    }
                }

                // ServerName is filled even when there is no contact.
                text = replaceTag(text, "ServerName", servername, returnEmptyIfNotAllReplaced);

                //Localiser les phrases avec balises
                if (!string.IsNullOrWhiteSpace(text))
                {
                    // This localized token uses single brackets, so the leftover rule below does
                    // not remove it.
                    text = text.Replace("[DivertedBy]", LangHelper.GetString("DivertedBy"));
                }

                // With the empty rule on, any tag still open makes the whole result empty.
                // Otherwise the leftover tags are removed.
                if (text != null && (returnEmptyIfNotAllReplaced && text.Contains("[-") && text.Contains("-]")))
                {
                    text = string.Empty;
                }
                else if (text != null)
                {
                    // The pattern removes a leftover tag together with parentheses written right
                    // around it. For example, "Tel ([-WorkPhone-])" becomes "Tel " and then "Tel"
                    // after the trim below.
                    text = Regex.Replace(text, @"\(?" + Regex.Escape("[-") + "[^\\s]+" + Regex.Escape("-]") + @"\)?", string.Empty);
                }

                if (text != null)
                {
                    text = text.Trim();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return text;
        }

        /// <summary>
        /// Replaces one tag in the text. Under the empty rule, if the tag is present but its value
        /// is blank, the whole text becomes empty, and every later call then leaves it alone.
        /// </summary>
        static string replaceTag(string text, string tag, string value, bool returnEmptyIfNotReplaced)
        {
            try
            {
                // The presence check is case-sensitive, while the replacement below ignores case.
                // So only the exact "[-Tag-]" spelling triggers a replacement, and every spelling
                // is then replaced.
                if (!string.IsNullOrWhiteSpace(text) && !string.IsNullOrWhiteSpace(tag) && text.Contains("[-" + tag + "-]"))
                {
                    if (returnEmptyIfNotReplaced && string.IsNullOrWhiteSpace(value))
                    {
                        return string.Empty;
                    }

                    string pattern = Regex.Escape("[-" + tag + "-]");

                    if (value == null)
                    {
                        value = string.Empty;
                    }
                    // A null value becomes empty and the value is trimmed, so a padded or missing
                    // value never leaves stray spaces.
                    value = value.Trim();

                    text = Regex.Replace(text, pattern, value, RegexOptions.IgnoreCase);

                    // After PhoneNumber is filled, a hidden number written "*" drops a "(*)", and
                    // an empty number drops an empty "()".
                    if (tag == "PhoneNumber")
                    {
                        if (value == "*" && text.Contains("(*)"))
                        {
                            text = text.Replace("(*)", "");
                        }
                        if (value.Trim() == string.Empty && text.Contains("()"))
                        {
                            text = text.Replace("()", "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return text;
        }

        /// <summary>
        /// Builds the TWS5 panel from JSON content when the content is JSON, otherwise from the
        /// contact's own fields. Each item becomes a titled StackPanel, the links are gathered into
        /// one more panel, and the panels are packed into the grid.
        /// </summary>
        private static void buildAlerterTws5(IAlerterInformation alerterInformation)
        {
            try
            {
                CAlerter alerter = null;

                // Content that is not valid JSON, such as plain text, is ignored, and the panel is
                // built from the contact's data instead.
                if (alerterInformation.Content.IsValidJson())
                {
                    alerter = getAlerterFromJson(alerterInformation);
                }
                else
                {
                    alerter = createNewAlerter(alerterInformation);
                }

                if (alerter is not null)
                {
                    // Items that produce no panel, such as those with an unhandled type, are
                    // skipped.
                    List<FrameworkElement> panels = new ();
                    foreach (var content in alerter.CustomInfos)
                    {
                        var panel = getPanel(content);
                        if (panel != null)
                        {
                            panels.Add(panel);
                        }
                    }

                    // All links share one panel, which is placed after the item panels.
                    var link = getLink(alerter.LinkInfos);
                    if (link != null)
                    {
                        panels.Add(link);
                    }


                    // Panels are measured when SmartDisposition is missing or true. Without a
                    // measurement, the layout step sees sizes of 0 and gives each panel a single
                    // cell.
                    if ((alerter?.SmartDisposition is null) || ((bool)alerter.SmartDisposition))
                    {
                        panels.ForEach(u => u.InitialiseMeasure());
                    }

                    // The grid is laid out only when there is at least one panel, so it can rely
                    // on the list not being empty. The column count defaults to 2.
                    if (panels.Count > 0)
                    {
                        ///buid alerter panel
                        buildAlerterPanelRoot(panels, alerterInformation.Width, alerter.Column ?? 2);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Reads the alerter from the JSON content, then filters and fills both of its lists for
        /// the contact, as a template would be.
        /// </summary>
        private static CAlerter getAlerterFromJson(IAlerterInformation alerterInformation)
        {
            var person = alerterInformation.Speaker?.GetContact() ?? alerterInformation.Contact.GetContact();

            var alerter = JsonConvert.DeserializeObject<CAlerter>(alerterInformation.Content);

            // The directory names are lower-cased once and used for both lists.
            var directoriesNames = person.MergedInfos.DirectoriesNames.Select(d => d.ToLower()).ToArray();

            replaceTagsJson(alerterInformation, person, alerter.CustomInfos, directoriesNames);
            replaceTagsJson(alerterInformation, person, alerter.LinkInfos, directoriesNames);

            return alerter;
        }

        /// <summary>
        /// Items are only flagged while the list is walked and are removed afterwards, because
        /// removing them during the foreach would break the enumeration.
        /// </summary>
        private static void replaceTagsJson(IAlerterInformation alerterInformation, CContact contact, List<CAlerterContent> contents, string[] directoriesNames)
        {
            foreach (var content in contents)
            {
                replaceTagsJson(alerterInformation, contact, content, directoriesNames);
            }

            contents.RemoveAll(u => u.BeRemoved);
        }

        /// <summary>
        /// Decides whether one item stays, and fills its label and its action.
        /// </summary>
        private static void replaceTagsJson(IAlerterInformation alerterInformation, CContact contact, CAlerterContent content, string[] directoriesNames)
        {
            if (!string.IsNullOrWhiteSpace(content.Directory))
            {
                var contentDirectoryCodes = content.Directory.Split(',').Select(s => s.Trim().ToLower()).ToArray();
                // The directory rule works as in getContent: an item is kept when any directory
                // name contains one of its codes. There is no "none" exception here, so an item
                // with a directory is dropped for a contact without directories.
                if (!contentDirectoryCodes.Any(cd => directoriesNames.Any(d => d.Contains(cd))))
                {
                    content.BeRemoved = true;

                    return;
                }
            }

            // With IsEmptyIsNoMatch, a label or action that needs a missing value comes back
            // empty.
            content.Display = replaceTags(content.Display, contact, alerterInformation, content.IsEmptyIsNoMatch);
            // Executable actions are filled argument by argument so that filled values stay
            // quoted; other actions are filled as one string.
            content.Action = content.InfoType == EAlerterContentType.Executable
                ? replaceTagsInArguments(content.Action, a => replaceTags(a, contact, alerterInformation, content.IsEmptyIsNoMatch))
                : replaceTags(content.Action, contact, alerterInformation, content.IsEmptyIsNoMatch);

            // Under the empty rule, an item is removed when its label is empty, or when a linked
            // item's action is empty.
            if (string.IsNullOrWhiteSpace(content.Display) && content.IsEmptyIsNoMatch)
            {
                content.BeRemoved = true;
            }

            if (string.IsNullOrWhiteSpace(content.Action) && content.IsEmptyIsNoMatch && content.InfoType != EAlerterContentType.None)
            {
                content.BeRemoved = true;
            }

            // Without the empty rule, a link with no action is shown as plain text instead of
            // being removed.
            if (string.IsNullOrWhiteSpace(content.Action) && content.InfoType != EAlerterContentType.None)
            {
                content.InfoType = EAlerterContentType.None;
            }
        }

        /// <summary>
        /// Takes the token, server name, user, last speaker and name order from the alerter
        /// information, so the JSON path fills tags the same way as the template path.
        /// </summary>
        private static string replaceTags(string text, CContact person, IAlerterInformation alerterInformation, bool returnEmptyIfNotAllReplaced)
        {
            return replaceTags(text, alerterInformation.CurrentTokenGuid, alerterInformation.CurrentServername, alerterInformation.OwnerUser.User, person, alerterInformation.LastSpeaker?.GetContact(), returnEmptyIfNotAllReplaced, alerterInformation.IsLastNameFirst);
        }

        /// <summary>
        /// Builds a default layout with two columns and smart sizing. Custom fields, emails and
        /// addresses become item panels, and urls become links.
        /// </summary>
        private static CAlerter createNewAlerter(IAlerterInformation alerterInformation)
        {
            var person = alerterInformation.Speaker?.GetContact() ?? alerterInformation.Contact.GetContact();

            var alerter = new CAlerter() { SmartDisposition = true, Column = 2 };

            // A custom label in brackets, such as "[Birthday]", is turned into a localized title.
            foreach (var custom in person.Customs)
            {
                var content = new CAlerterContent()
                {
                    Title = localiseText(custom.Label),
                    Display = custom.Value,
                };

                alerter.CustomInfos.Add(content);
            }

            // Bracketed default titles such as "[Email]" are localized later in getPanel, and the
            // action opens a mailto link.
            foreach (var email in person.Emails)
            {
                var content = new CAlerterContent()
                {
                    Title = email.Label ?? "[Email]",
                    Display = email.Value,
                    Action = "mailto:" + email.Value,
                    InfoType = EAlerterContentType.Uri,
                };

                alerter.CustomInfos.Add(content);
            }

            // Addresses come from GetAddresses for the signed-in user. The raw value is the link
            // target, and AcceptReturn lets multi-line addresses wrap.
            foreach (var address in person.GetAddresses(alerterInformation.OwnerUser))
            {
                var content = new CAlerterContent()
                {
                    Title = address.Label ?? "[Address]",
                    Display = address.Value,
                    Action = address.RawValue,
                    InfoType = EAlerterContentType.Uri,
                    AcceptReturn = true,
                };

                alerter.CustomInfos.Add(content);
            }

            foreach (var url in person.Urls)
            {
                var content = new CAlerterContent()
                {
                    Title = url.Label ?? "[Url]",
                    Display = url.Value,
                    Action = url.Value,
                    InfoType = EAlerterContentType.Uri,
                };

                alerter.LinkInfos.Add(content);
            }

            return alerter;
        }

        /// <summary>
        /// Returns a title above one content control, or null for a null item or an InfoType none
        /// of the branches handle. The title is localized when it is written in brackets.
        /// </summary>
        private static StackPanel getPanel(CAlerterContent alerterContent)
        {
            if (alerterContent != null)
            {
                var localiseTitle = localiseText(alerterContent.Title);

                MyTextBlock titleBlock = new()
                {
                    Text = localiseTitle,
                    FontSize = 11,
                    FontFamily = XamlTools.GetResource<FontFamily>("FontLight"),
                    Margin = new System.Windows.Thickness(10, 10, 10, 0),
                    TextTrimming = TextTrimming.CharacterEllipsis
                };

                FrameworkElement contentElement = null;

                // InfoType None is shown as plain 16-unit text, trimmed with an ellipsis unless
                // the item accepts wrapping.
                if (alerterContent.InfoType == EAlerterContentType.None)
                {
                    contentElement = new MyTextBlock()
                    {
                        Text = alerterContent.Display,
                        FontSize = 16,
                        FontFamily = XamlTools.GetResource<FontFamily>("FontLight"),
                        Margin = new System.Windows.Thickness(10, 0, 10, 0),
                        TextTrimming = TextTrimming.CharacterEllipsis
                    };

                    if (alerterContent.IsAcceptReturn)
                    {
                        (contentElement as MyTextBlock).TextWrapping = TextWrapping.Wrap; ;
                    }
                }

                if (alerterContent.InfoType == EAlerterContentType.Uri)
                {
                    contentElement = createHyperlinkForUri(alerterContent);
                }

                if (alerterContent.InfoType == EAlerterContentType.Executable)
                {
                    contentElement = createHyperlinkForExe(alerterContent);
                }

                if (alerterContent.InfoType == EAlerterContentType.OutlookContact)
                {
                    contentElement = createHyperlinkForOutlook(alerterContent);
                }

                // The title is never shown alone; without a content control, the item yields null
                // and is left out.
                if (contentElement != null)
                {
                    StackPanel panel = new()
                    {
                        Children = { titleBlock, contentElement }
                    };
                    return panel;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds one panel holding the localized "[Links]" title and a control for each link item.
        /// Items with InfoType None, or any type not handled here, are skipped.
        /// </summary>
        private static StackPanel getLink(List<CAlerterContent> alerterContents)
        {
            if (alerterContents is not null)
            {
                var localiseTitle = localiseText("[Links]");

                MyTextBlock titleBlock = new()
                {
                    Text = localiseTitle,
                    FontSize = 11,
                    FontFamily = XamlTools.GetResource<FontFamily>("FontLight"),
                    Margin = new System.Windows.Thickness(10, 10, 10, 0),
                    TextTrimming = TextTrimming.CharacterEllipsis
                };

                StackPanel stackPanel = null;
                foreach (var alerterContent in alerterContents)
                {
                    FrameworkElement contentElement = null;

                    if (alerterContent.InfoType == EAlerterContentType.Uri)
                    {
                        contentElement = createHyperlinkForUri(alerterContent);
                    }

                    if (alerterContent.InfoType == EAlerterContentType.Executable)
                    {
                        contentElement = createHyperlinkForExe(alerterContent);
                    }

                    if (alerterContent.InfoType == EAlerterContentType.OutlookContact)
                    {
                        contentElement = createHyperlinkForOutlook(alerterContent);
                    }

                    if (contentElement != null)
                    {
                        // The title is added together with the first usable link, so a list with
                        // none returns null instead of a bare heading.
                        if (stackPanel is null)
                        {
                            stackPanel = new();
                            stackPanel.Children.Add(titleBlock);
                        }
                        stackPanel.Children.Add(contentElement);
                    }
                }

                return stackPanel;
            }
            return null;
        }

        /// <summary>
        /// The item's action, already quoted argument by argument, is stored in Tag for
        /// alerterButton_Click to run.
        /// </summary>
        private static MyHyperlinkButton createHyperlinkForExe(CAlerterContent alerterContent)
        {
            MyHyperlinkButton exec = new()
            {
                Text = alerterContent.Display,
                FontSize = 16,
                FontFamily = XamlTools.GetResource<FontFamily>("FontLight"),
                Margin = new System.Windows.Thickness(10, 0, 10, 0),
                Tag = alerterContent.Action,
            };

            exec.Click += alerterButton_Click;

            if (alerterContent.IsAcceptReturn)
            {
                exec.TextWrapping = TextWrapping.Wrap; ;
            }

            return exec;
        }

        /// <summary>
        /// The action holds the Outlook contact reference, which the click handler sends on.
        /// </summary>
        private static MyHyperlinkButton createHyperlinkForOutlook(CAlerterContent alerterContent)
        {
            MyHyperlinkButton outlook = new()
            {
                Text = alerterContent.Display,
                FontSize = 16,
                FontFamily = XamlTools.GetResource<FontFamily>("FontLight"),
                Margin = new System.Windows.Thickness(10, 0, 10, 0),
                Tag = alerterContent.Action,
            };

            outlook.Click += alerterButtonOutlookClick;

            if (alerterContent.IsAcceptReturn)
            {
                outlook.TextWrapping = TextWrapping.Wrap; ;
            }

            return outlook;
        }

        /// <summary>
        /// No click handler is attached; the control relies on NavigateUri, which is set only when
        /// the action is a well-formed URI.
        /// </summary>
        private static MyHyperlinkButton createHyperlinkForUri(CAlerterContent alerterContent)
        {
            MyHyperlinkButton hyperlink = new()
            {
                Text = alerterContent.Display,
                FontSize = 16,
                FontFamily = XamlTools.GetResource<FontFamily>("FontLight"),
                Margin = new System.Windows.Thickness(10, 0, 10, 0),
                NavigateUri = !string.IsNullOrWhiteSpace(alerterContent.Action) && Uri.IsWellFormedUriString(alerterContent.Action, UriKind.RelativeOrAbsolute) ? new Uri(alerterContent.Action, UriKind.RelativeOrAbsolute) : null,
            };

            if (alerterContent.IsAcceptReturn)
            {
                hyperlink.TextWrapping = TextWrapping.Wrap; ;
            }

            return hyperlink;
        }

        /// <summary>
        /// Only text wrapped in square brackets is looked up. For example, "[Links]" becomes the
        /// localized string for "Links", while "Home" is returned trimmed and unchanged.
        /// </summary>
        private static string localiseText(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                text = text.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    text = text.Remove(0, 1);
                    text = text.Remove(text.Length - 1, 1);
                    text = LangHelper.GetString(text);
                }
            }
            return text;
        }

        /// <summary>
        /// Packs the panels into a grid with numberColumn equal columns and 50 auto-height rows.
        /// Each panel spans as many cells as its measured size needs and is placed at the first
        /// free spot, scanning row by row.
        /// </summary>
        private static void buildAlerterPanelRoot(List<FrameworkElement> panels, double alerterWidth, int numberColumn)
        {
            var numberRow = 50;

            // The occupancy map is indexed by column and then by row, and 1 marks a cell that is
            // taken.
            int[][] jaggedGrid = new int[numberColumn][];
            for (int i = 0; i < numberColumn; i++)
            {
                _alerterPanelRoot.ColumnDefinitions.Add(new ColumnDefinition() { Width = new(1d, GridUnitType.Star) });
                jaggedGrid[i] = new int[numberRow];

            }
            for (int i = 0; i < numberRow; i++)
            {
                _alerterPanelRoot.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            }

            // Each column gets an equal share of the width. For example, a width of 400 with 2
            // columns gives cells 200 wide.
            var cellwidth = alerterWidth / _alerterPanelRoot.ColumnDefinitions.Count;
            // The shortest panel sets the height of one row unit, which is why the caller must not
            // pass an empty list.
            var cell_height_min = panels.Min(u => u.ActualHeight);

            foreach (var panel in panels)
            {
                _alerterPanelRoot.Children.Add(panel);

                // With 200-wide cells, a panel 150 wide takes 1 column, 200 takes 1, and 250 takes
                // 2. The span is capped at the column count.
                int numberOfColumn = panel.ActualWidth == cellwidth ? 1 : (int)(panel.ActualWidth / cellwidth) + 1;
                if (numberOfColumn > numberColumn)
                    numberOfColumn = numberColumn;

                // With a minimum height of 40, a panel 40 high takes 1 row and a panel 90 high
                // takes 3. Unmeasured panels are 0 high, which equals the minimum, so each takes 1
                // row.
                int numberOfRow = panel.ActualHeight == cell_height_min ? 1 : (int)(panel.ActualHeight / cell_height_min) + 1;


                // Each panel takes the first free position in reading order, so the order of the
                // list decides where panels go.
                var indexOfFreePosition = getIndexOfFreePosition(jaggedGrid, numberOfColumn, numberOfRow, numberColumn);
                Grid.SetColumn(panel, (int)indexOfFreePosition.X);
                Grid.SetRow(panel, (int)indexOfFreePosition.Y);
                Grid.SetColumnSpan(panel, numberOfColumn);
                Grid.SetRowSpan(panel, numberOfRow);

                //update array grid
                for (int x = 0; x < numberOfColumn; x++)
                {
                    for (int y = 0; y < numberOfRow; y++)
                    {
                        // The whole spanned rectangle is marked as taken, so later panels are
                        // placed around it.
                        jaggedGrid[(int)indexOfFreePosition.X + x][(int)indexOfFreePosition.Y + y] = 1;
                    }
                }
            }

            // The bottom margin separates the packed panels from whatever follows the grid.
            _alerterPanelRoot.Margin = new Thickness(0, 0, 0, 10);
        }

        /// <summary>
        /// Scans the cells in reading order. With 2 columns, index 0 is column 0 row 0, index 1 is
        /// column 1 row 0, and index 2 is column 0 row 1. The first cell where the requested span
        /// fits is returned.
        /// </summary>
        private static System.Windows.Point getIndexOfFreePosition(int[][] jaggedGrid, int numberOfColumn, int numberOfRow, int columnMax)
        {
            int count = 0;
            foreach (int[] array in jaggedGrid)
            {
                count += array.Length;
            }

            for (int i = 0; i < count; i++)
            {
                int actualColumn = i % columnMax;
                int actualRow = i / columnMax;
                if (checkValidPosition(jaggedGrid, actualColumn, actualRow, numberOfColumn, numberOfRow))
                {
                    return new System.Windows.Point(actualColumn, actualRow);
                }
            }

            // When nothing fits, the result is column 0, row 0.
            return new System.Windows.Point();
        }

        /// <summary>
        /// Tests whether a span of the given size can start at this cell.
        /// </summary>
        private static bool checkValidPosition(int[][] jaggedGrid, int actualColumn, int actualRow, int numberOfColumn, int numberOfRow)
        {
            var x = actualColumn + (numberOfColumn - 1);
            var y = actualRow + (numberOfRow - 1);
            // The starting cell must be free.
            if (jaggedGrid[actualColumn][actualRow] == 1)
            {
                return false;
            }

            // The span must stay within the columns and the 50 rows.
            if (x >= jaggedGrid.Length || y >= jaggedGrid[actualColumn].Length)
            {
                return false;
            }

            // Only the first row of the span, across its width, and the first column, down its
            // height, are tested for taken cells.
            for (int i = actualColumn; i <= x; i++)
            {
                if (jaggedGrid[i][actualRow] == 1)
                {
                    return false;
                }
            }

            for (int i = actualRow; i <= y; i++)
            {
                if (jaggedGrid[actualColumn][i] == 1)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
