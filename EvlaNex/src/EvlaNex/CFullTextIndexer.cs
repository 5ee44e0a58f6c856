/*
 * Keeps an on-disk Lucene index of contacts and searches it, returning the distinct PersonGuid
 * values of contacts that match. Directory and Contact delete a directory's or one contact's
 * entries, rebuild them from database records through GetDocument, commit, and set reopenIndex.
 * GetReader sees that flag on its next call and refreshes its cached reader, so searches only see
 * changes after that handoff. Search turns the user's words into wildcard queries over Name or
 * Info plus Reverse. SeachQuery runs them and restricts hits to the given directories and to
 * entries owned by the user or by the shared "SYS" owner.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lucene.Net.Index;
using Lucene.Net.Documents;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Search;
using TWS_Logger;
using System.IO;
using TWS_Context;
using DorsaLix;
using RaldaNo;

namespace EvlaNex
{
    public class CFullTextIndexer
    {
        private LuceneVersion lucene_version = LuceneVersion.LUCENE_48;
        /// <summary>
        /// Owner value stored for contacts whose directory has no OwnerGuid. Search always adds it
        /// to the owner filter, so such contacts are visible to every user.
        /// </summary>
        private string sys = "SYS";
        private Lucene.Net.Store.Directory index;
        private Lucene.Net.Analysis.Analyzer analyzer;
        private Lucene.Net.Index.IndexReader reader;
        private IndexWriter writer;
        private bool reopenIndex = false;
        public CFullTextIndexer()
        {
            
            string DbPath = CContext.DataPath + Path.DirectorySeparatorChar + "FulltextIndex";
            index = FSDirectory.Open(new DirectoryInfo(DbPath));            
            // KeywordAnalyzer indexes each analyzed field as one whole token. A Name such as "john
            // smith acme" can therefore only be matched through the wildcards Search wraps around
            // each term, not word by word.
            analyzer = new KeywordAnalyzer();
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);
        }
        private void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
        }
        private Lucene.Net.Index.IndexReader GetReader()
        {
            // If no index exists on disk yet and none has been opened, this returns null, and
            // SeachQuery then returns an empty list.
            lock (typeof(CFullTextIndexer))
            {
                if (this.reader == null && DirectoryReader.IndexExists(this.index))
                {
                    this.reader = DirectoryReader.Open(this.index);
                }
                else if (this.reopenIndex)
                {
                    // OpenIfChanged returns null when nothing was committed since the reader was
                    // opened, so the current reader is kept in that case. The flag is cleared
                    // whichever branch runs.
                    this.reader = DirectoryReader.OpenIfChanged((DirectoryReader)this.reader) ?? this.reader;   
                }
                this.reopenIndex = false;
                return this.reader;
            }
        }
        private IndexWriter GetWriter()
        {
            if (this.writer == null)
                this.writer = new IndexWriter(this.index, new IndexWriterConfig(this.lucene_version, this.analyzer));
            return this.writer;
        }
        
        /// <summary>
        /// Rebuilds every entry of one directory. Documents are deleted by the exact DirectoryGuid
        /// token and the deletion is committed before the database contacts are added again. The
        /// reader is flagged for reopening only at the end, so searches keep using the old snapshot
        /// until then.
        /// </summary>
        public void Directory(string guidDirectory)
        {
            this.GetWriter().DeleteDocuments(new Term("DirectoryGuid", guidDirectory));
            this.GetWriter().ForceMerge(1);
            this.GetWriter().Commit();
            var query = from q in CContext.Database.Queryable<CContact>()
                        where q.DirectoryInfos.DirectoryGuid == guidDirectory
                        select q;
            foreach (CContact contactServer in query)
            {
                Document contactDocument = this.GetDocument(contactServer);
                // GetDocument returns null when building fails, and such a contact is left out of
                // the index.
                if(contactDocument != null)
                    this.GetWriter().AddDocument(contactDocument);
            }

            this.GetWriter().Commit();
            this.GetWriter().ForceMerge(1);
            this.reopenIndex = true;
        }
        public void Contact(string guidContact)
        {
            // Guid is stored NOT_ANALYZED, so this term matches the contact's entry exactly. If
            // the contact is gone from the database, its entry simply stays deleted.
            this.GetWriter().DeleteDocuments(new Term("Guid", guidContact));
            this.GetWriter().Commit();
            this.reopenIndex = true;
            var query = from q in CContext.Database.Queryable<CContact>()
                        where q.Guid == guidContact
                        select q;
            CContact contactServer = query.FirstOrDefault();
            if(contactServer != null)
            {
                Document contactDocument = this.GetDocument(contactServer);

                if (contactDocument != null)
                {
                    this.GetWriter().AddDocument(contactDocument);
                    this.GetWriter().Commit();
                    this.reopenIndex = true;
                }
            }
        }
        /// <summary>
        /// Flattens a contact into seven stored fields. Guid and PersonGuid are exact values.
        /// OwnerGuid, DirectoryGuid, Name, Info and Reverse pass through the keyword analyzer,
        /// which also keeps each value as a single token. Any exception is logged and turns into a
        /// null result.
        /// </summary>
        private Document GetDocument(CContact contact)
        {
            try
            {
                string name = contact.Firstname+ " " + contact.Lastname + " " + contact.Company;
                if(contact.IsUser && contact.UserInfos != null && !string.IsNullOrEmpty(contact.UserInfos.Username))
                    name = name + " " + contact.UserInfos.Username;
                string info = this.GetFullInfos(contact);
                string reverse = string.Empty;
                string owner = string.IsNullOrWhiteSpace(contact.DirectoryInfos.OwnerGuid)?this.sys : contact.DirectoryInfos.OwnerGuid;
                // Reverse holds the directory's Reverses values joined by spaces, or stays empty
                // when there are none.
                if (contact.DirectoryInfos != null && contact.DirectoryInfos.Reverses != null)
                    reverse = string.Join(" ", contact.DirectoryInfos.Reverses);

                // Accents are folded first, then anything other than ASCII letters, digits and
                // hyphens becomes a space. For example, "José O'Brien" becomes "jose o brien".
                // Reverse is not lowercased or folded, only stripped.
                name = Regex.Replace(this.NormalizeText(name), @"[^0-9a-zA-Z\-]", " ");
                info = Regex.Replace(this.NormalizeText(info), @"[^0-9a-zA-Z\-]", " ");
                reverse = Regex.Replace(reverse, @"[^0-9a-zA-Z\-]", " ");

                Document document = new Document();
                document.Add(new Field("Guid", contact.Guid, Field.Store.YES, Field.Index.NOT_ANALYZED));
                document.Add(new Field("PersonGuid", contact.PersonGuid, Field.Store.YES, Field.Index.NOT_ANALYZED));
                document.Add(new Field("OwnerGuid", owner, Field.Store.YES,Field.Index.ANALYZED));
                document.Add(new Field("DirectoryGuid", contact.DirectoryInfos.DirectoryGuid, Field.Store.YES, Field.Index.ANALYZED));
                document.Add(new Field("Name", name.Trim(), Field.Store.YES, Field.Index.ANALYZED));
                document.Add(new Field("Info", info.Trim(), Field.Store.YES, Field.Index.ANALYZED));
                document.Add(new Field("Reverse", reverse.Trim(), Field.Store.YES, Field.Index.ANALYZED));

                return document;
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// Gathers the username (for users), first name, last name, company and the non-blank
        /// values of Addresses, Customs and Emails into one space-separated string for the Info
        /// field. If an exception occurs, it is logged and whatever was collected so far is
        /// returned.
        /// </summary>
        private string GetFullInfos(CContact contact)
        {
            List<string> infos = new List<string>();
            try
            {
                if (contact == null)
                    return string.Empty;
                if (contact.IsUser && contact.UserInfos != null && !string.IsNullOrEmpty(contact.UserInfos.Username))
                    infos.Add(contact.UserInfos.Username);
                infos.Add(contact.Firstname);
                infos.Add(contact.Lastname);
                infos.Add(contact.Company);
                if (contact.Addresses != null)
                {
                    foreach (CContactInfo ad in contact.Addresses)
                    {
                        if (ad == null)
                            continue;
                        if (string.IsNullOrWhiteSpace(ad.Value))
                            continue;
                        infos.Add(ad.Value);
                    }
                }

                if (contact.Customs != null)
                {
                    foreach (CContactInfo cu in contact.Customs)
                    {
                        if (cu == null)
                            continue;
                        if (string.IsNullOrWhiteSpace(cu.Value))
                            continue;
                        infos.Add(cu.Value);
                    }
                }

                if (contact.Emails != null)
                {
                    foreach (CContactInfo em in contact.Emails)
                    {
                        if (em == null)
                            continue;
                        if (string.IsNullOrWhiteSpace(em.Value))
                            continue;
                        infos.Add(em.Value);
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return string.Join(" ", infos.ToArray());
        }
        /// <summary>
        /// Runs queryfilter restricted by a filter that needs both a DirectoryGuid among
        /// guidsDirectories and an OwnerGuid equal to guidDirectory or "SYS". Within each field the
        /// parser splits on spaces and joins the values with OR. The hit limit is the reader's
        /// MaxDoc, so all matches are returned.
        /// </summary>
        private List<Document> SeachQuery(string guidDirectory, string[] guidsDirectories, Query queryfilter)
        {
            List<Document> documents = new List<Document>();
            if (this.GetReader() != null)
            {

                IndexSearcher searcher = new IndexSearcher(this.GetReader());

                QueryParser filterdirectoryQueryParser = new QueryParser(this.lucene_version, "DirectoryGuid", this.analyzer);
                Query filterQueryDirectory = filterdirectoryQueryParser.Parse(string.Join(" ", guidsDirectories));

                QueryParser ownerParser = new QueryParser(this.lucene_version, "OwnerGuid", this.analyzer);
                Query filterQueryOwner = ownerParser.Parse(guidDirectory + " " + this.sys);

                BooleanQuery filterBoolQuery = new BooleanQuery();
                filterBoolQuery.Add(filterQueryDirectory, Occur.MUST);
                filterBoolQuery.Add(filterQueryOwner, Occur.MUST);

                Filter fdirectories = new QueryWrapperFilter(filterBoolQuery);

                ScoreDoc[] scoreDocs = searcher.Search(queryfilter, fdirectories, this.GetReader().MaxDoc).ScoreDocs;
                foreach (ScoreDoc scoreDoc in scoreDocs)
                {
                    Document doc = searcher.Doc(scoreDoc.Doc);
                    documents.Add(doc);
                }
            }                
            return documents;
        }
        /// <summary>
        /// Returns distinct PersonGuids, or null when the search text is blank or any step throws.
        /// Because the default operator is AND, every term must match in the Name field (Info when
        /// advanced) or in Reverse.
        /// </summary>
        public List<string> Search(string guidUser, string[] guidsDirectories, string search, string guidDomain, bool advanced = false, bool searchUsingStartWith = false)
        {
            CLogger.Info("Search.", new object[] { guidUser, guidsDirectories != null?guidsDirectories.Length : -1, search, guidDomain, advanced });
            try
            {
                if (!string.IsNullOrWhiteSpace(search.Trim()))
                {
                    #region full text search


                    MultiFieldQueryParser qp = new MultiFieldQueryParser(this.lucene_version, new string[] { advanced? "Info" : "Name", "Reverse" }, this.analyzer);
                    qp.AllowLeadingWildcard = true;
                    qp.LowercaseExpandedTerms = true;
                    qp.DefaultOperator = Operator.AND;

                    List<string> reverses = new List<string>();
                    string[] terms = search
                            .Trim()
                            .Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    CDialingPlan dialingPlan = CContext.Controllers.DialingPlan.GetByDomain(guidDomain,false);
                    for (int i = 0; i < terms.Length; i++)
                    {
                        if(advanced)
                        {
                            // This pattern needs InternalReverseLength digits followed by at least
                            // one digit or star. With a length of 3, "0123" and "012*" match but
                            // "012" does not. In advanced mode such numbers are taken out of the
                            // main query and searched separately.
                            if (Regex.IsMatch(terms[i], @"^[0-9]{" + dialingPlan.InternalReverseLength.ToString() + "}[0-9*]+$"))
                            {
                                reverses.Add(CContext.Controllers.DialingPlan.NormalizeNumberForReverse(guidDomain, terms[i]));
                                terms[i] = null;
                                continue;
                            }
                        }
                        // In normal mode a matching number stays in the query, replaced by its
                        // domain-normalized form.
                        if (Regex.IsMatch(terms[i], @"^[0-9]{"+ dialingPlan.InternalReverseLength.ToString()+ "}[0-9*]+$"))
                            terms[i] = CContext.Controllers.DialingPlan.NormalizeNumberForReverse(guidDomain, terms[i]);
                    }
                    terms = terms.Where(p => p != null).ToArray();
                    // Each term becomes a contains-match because fields are single tokens. With
                    // searchUsingStartWith, "jo smi" becomes "jo* *smi*", so the first term must
                    // start the whole field value.
                    List<string> strings = terms.Select(p => "*" + p + "*").ToList();
                    if (searchUsingStartWith && terms.Length > 0)
                        strings[0] = terms[0] + "*";
                    string queryString = string.Join(" ",strings);
                    queryString = this.NormalizeText(queryString);
                    // When every term is such a number, the main query is empty and finds nothing.
                    Query queryfilter = terms.Length > 0 ? qp.Parse(queryString) : new BooleanQuery();
                    List<string> guids = this.SeachQuery(guidUser, guidsDirectories, queryfilter).Select(d => d.Get("PersonGuid")).Distinct().ToList();
                    // Each reverse number is searched in its own query, and any contact it finds
                    // is added to the text results. This is an OR across the two queries, not a
                    // narrowing.
                    if (advanced && reverses.Count > 0)
                    {
                        queryString = string.Join(" ", reverses.Select(p => "*" + p + "*"));
                        queryString = this.NormalizeText(queryString);
                        queryfilter = qp.Parse(queryString);
                        List<string> reverseGuids = this.SeachQuery(guidUser, guidsDirectories, queryfilter).Select(d => d.Get("PersonGuid")).Distinct().ToList();
                        guids = guids.Union(reverseGuids).ToList();
                    }
                    
                    
                    return guids;
                    #endregion
                }
                return null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// Lowercases the text and maps common Latin accented lowercase letters to their ASCII base
        /// letter, for example "é" to "e" and "ñ" to "n". Null is returned unchanged.
        /// </summary>
        private string NormalizeText(string text)
        {
            if (text != null)
            {
                text = text.ToLower();
                text = text.Replace("À", " ");
                text = text.Replace("á", "a");
                text = text.Replace("Á", " ");
                text = text.Replace("á", "a");
                text = text.Replace("à", "a");
                text = text.Replace("â", "a");
                text = text.Replace("å", "a");
                text = text.Replace("ã", "a");
                text = text.Replace("ä", "a");
                text = text.Replace("æ", "a");
                text = text.Replace("ç", "c");
                text = text.Replace("é", "e");
                text = text.Replace("è", "e");
                text = text.Replace("ê", "e");
                text = text.Replace("ë", "e");
                text = text.Replace("ì", "i");
                text = text.Replace("í", "i");
                text = text.Replace("î", "i");
                text = text.Replace("ï", "i");
                text = text.Replace("ò", "o");
                text = text.Replace("ó", "o");
                text = text.Replace("ô", "o");
                text = text.Replace("õ", "o");
                text = text.Replace("ö", "o");
                text = text.Replace("ø", "o");
                text = text.Replace("ù", "u");
                text = text.Replace("ú", "u");
                text = text.Replace("û", "u");
                text = text.Replace("ü", "u");
                text = text.Replace("ÿ", "y");
                text = text.Replace("ñ", "n");
            }
            return text;
        }
    }
}
