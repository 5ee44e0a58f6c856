/*
 * Highlights search terms inside a MyTextBlock. The attached properties Text and SearchOptions
 * share one change callback, which rebuilds the block's inlines whenever either one changes. The
 * options string is split on spaces into terms. The text is then cut into pieces around every
 * match of each term in turn, ignoring case and the accents that ConvertWithoutAccent strips.
 * Pieces equal to a term become runs colored with the Global.SearchTextColor application resource,
 * the rest become plain runs, and the block is then asked to Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuabeNor;
using ZenvoTec.Extensions;

namespace QuabeNor.Behavior
{
    public static class MyTextBlockSearchOptionsBehavior
    {
        public static readonly DependencyProperty TextProperty =
        DependencyProperty.RegisterAttached("Text", typeof(string), typeof(MyTextBlockSearchOptionsBehavior),
        new PropertyMetadata(null, new PropertyChangedCallback(onOptions)));

        public static readonly DependencyProperty SearchOptionsProperty =
        DependencyProperty.RegisterAttached("SearchOptions", typeof(string), typeof(MyTextBlockSearchOptionsBehavior),
        new PropertyMetadata(null, new PropertyChangedCallback(onOptions)));

        /// <summary>
        /// Runs for either property and reads both current values, so the order in which Text and
        /// SearchOptions are set does not matter; on objects other than MyTextBlock it does
        /// nothing.
        /// </summary>
        static void onOptions(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MyTextBlock txbBlock)
            {
                var text = GetText(d);
                var options = GetSearchOptions(d); 
                if (!string.IsNullOrWhiteSpace( text )) {

                    if (options != null)
                    {
                        // An empty or all-space options string gives no terms, so the text stays
                        // one unhighlighted piece.
                        var arroption = options?.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        List<string> result = new List<string> { text };

                        // Each term splits the pieces left by the previous terms, matched ones
                        // included; for text "Hello world" and options "lo wo", "lo" gives Hel|lo|
                        // world and "wo" then gives Hel|lo| |wo|rld.
                        foreach (var opt in arroption)
                        {
                            List<string> buffer = new List<string>();
                            foreach (var source in result)
                            {
                                int indexofopt = 0;
                                var txt = source;
                                while (indexofopt != -1)
                                {
                                    // The match is found in the accent-free lowercase form, but
                                    // its index and the term's length are used to cut the original
                                    // text.
                                    indexofopt = CToolsExtensions.ConvertWithoutAccent(txt).ToLower().IndexOf(opt.ToLower());
                                    if (indexofopt != -1)
                                    {
                                        var before = txt.Substring(0, indexofopt);
                                        if (!string.IsNullOrEmpty(before))
                                        {
                                            buffer.Add(before);
                                        }

                                        buffer.Add(txt.Substring(indexofopt, opt.Length));

                                        txt = txt.Substring(indexofopt + opt.Length);
                                    }
                                    else
                                    {
                                        // Whatever follows the last match is kept, and becomes an
                                        // empty piece when the match ends the text.
                                        buffer.Add(txt);
                                    }
                                }
                            }
                            result = buffer;
                        }

                        txbBlock.Inlines.Clear();
                        foreach (var part in result)
                        {
                            // A piece is colored when its accent-free lowercase form equals any
                            // lowercased term, which is how matched pieces are told apart from the
                            // text between them.
                            if (arroption.Any(u => u.ToLower() == CToolsExtensions.ConvertWithoutAccent(part).ToLower()))
                            {
                                var searchTxtColor = (Color)Application.Current.FindResource("Global.SearchTextColor");
                                txbBlock.Inlines.Add(new System.Windows.Documents.Run()
                                {
                                    Foreground = new SolidColorBrush(searchTxtColor),
                                    Text = part
                                });
                            }
                            else
                            {
                                txbBlock.Inlines.Add(new System.Windows.Documents.Run(part));
                            }
                        }
                    }
                    else
                    {
                        // With no options set, the text is shown as a single plain inline.
                        txbBlock.Inlines.Clear();
                        txbBlock.Inlines.Add(text);
                    }
                } else
                {
                    // Null, empty or whitespace text leaves the block with no inlines.
                    txbBlock.Inlines.Clear();
                }
                txbBlock.Update();
            }
        }

        public static string GetSearchOptions(DependencyObject dp)
        {
            return (string)(dp.GetValue(SearchOptionsProperty));
        }

        public static void SetSearchOptions(DependencyObject dp, string value)
        {
            dp.SetValue(SearchOptionsProperty, value);
        }

        public static string GetText(DependencyObject dp)
        {
            return (string)(dp.GetValue(TextProperty));
        }

        public static void SetText(DependencyObject dp, string value)
        {
            dp.SetValue(TextProperty, value);
        }
    }

}
