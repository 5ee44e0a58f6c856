using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_IndexerController
{
	/// <summary>
	/// Full-text index of the T objects of the database, in a Lucene index folder
	/// (DataPath\Index\name of T). Each object is one index document: its Guid, its text (the
	/// string properties that are not keys) to search in, and its keys (the *Guid strings, string
	/// lists such as Acls, enum and int values) that the extra match values of a search must meet.
	/// The index is opened for each operation and closed after it, so that several programs (the
	/// cleaning service indexing everything, the chat hub indexing each new message) share it.
	/// </summary>
	public class CIndexer<T> : IIndexerController<T> where T : class
	{
		private const LuceneVersion VERSION = LuceneVersion.LUCENE_48;
		private const string GUID = "Guid";
		private const string CONTENT = "Content";

		private readonly object _lock = new object();
		private readonly Analyzer _analyzer = new StandardAnalyzer(VERSION);
		private readonly PropertyInfo _guid;
		private readonly PropertyInfo[] _texts;
		private readonly PropertyInfo[] _stringKeys;
		private readonly PropertyInfo[] _numberKeys;

		public event CDelegates.IndexationProgressEventHandler IndexationProgress;
		public event CDelegates.IndexationCompletedEventHandler IndexationCompleted;

		public string IndexName { get; private set; }

		public int SearchResultCountMax { get; set; } = 100;

		/// <summary>
		/// "query" is a Lucene query on the text, "size" the number of objects returned; ${TOKEN}
		/// becomes the searched words (each as a prefix, all required), ${SIZE} the
		/// SearchResultCountMax.
		/// </summary>
		public string SearchRequestJson { get; set; } = "{\"query\":\"${TOKEN}\",\"size\":${SIZE}}";

		public CIndexer()
		{
			IndexName = typeof(T).Name.ToLower();
			_guid = typeof(T).GetProperty(GUID);
			if (_guid == null || _guid.PropertyType != typeof(string))
				throw new ArgumentException(typeof(T).Name + " has no Guid");

			PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
			_stringKeys = properties.Where(p => (p.PropertyType == typeof(string) && p.Name.EndsWith(GUID)) || (p.PropertyType != typeof(string) && typeof(IEnumerable<string>).IsAssignableFrom(p.PropertyType))).ToArray();
			_numberKeys = properties.Where(p => p.PropertyType.IsEnum || p.PropertyType == typeof(int) || p.PropertyType == typeof(long)).ToArray();
			// Pictures are data, not text.
			_texts = properties.Where(p => p.PropertyType == typeof(string) && !p.Name.EndsWith(GUID) && !p.Name.EndsWith("Picture")).ToArray();
		}

		private string IndexPath
		{
			get { return Path.Combine(CContext.DataPath, "Index", IndexName); }
		}

		#region Index

		public bool ExistsIndex()
		{
			lock (_lock)
			{
				if (!System.IO.Directory.Exists(IndexPath))
					return false;
				using (Lucene.Net.Store.Directory directory = openDirectory())
					return DirectoryReader.IndexExists(directory);
			}
		}

		public void CreateIndex()
		{
			write(writer => { });
		}

		public void DeleteIndex()
		{
			lock (_lock)
			{
				if (System.IO.Directory.Exists(IndexPath))
					System.IO.Directory.Delete(IndexPath, true);
			}
		}

		public void IndexAll()
		{
			IQueryable<T> items = CContext.Database.Queryable<T>();
			Indexes(items, items.Count());
		}

		public void Indexes(IEnumerable<T> items)
		{
			List<T> list = items.ToList();
			Indexes(list, list.Count);
		}

		/// <summary>
		/// Progress is raised each time the percentage of the total grows, then Completed.
		/// </summary>
		public void Indexes(IEnumerable<T> items, int total)
		{
			write(writer =>
			{
				int done = 0;
				int percentage = 0;
				foreach (T item in items)
				{
					add(writer, item);
					done++;
					int now = total > 0 ? Math.Min(100, done * 100 / total) : 100;
					if (now > percentage)
					{
						percentage = now;
						IndexationProgress?.Invoke(this, new IndexationEventArgs() { Percentage = percentage });
					}
				}
			});
			IndexationCompleted?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Adds the object, or replaces its former document.
		/// </summary>
		public void Index(T item)
		{
			write(writer => add(writer, item));
		}

		#endregion

		#region Search

		/// <summary>
		/// Each extra match value must equal one of the object's keys: a string among the string
		/// keys (e.g. a group guid in ToGuid or Acls), a number among the enum and int keys (e.g.
		/// an action type). Count is the number of hits, Result the first objects of them, loaded
		/// from the database, best first.
		/// </summary>
		public CSearchIndexResult<T> Search(string valueToSearch, params object[] matches)
		{
			CSearchIndexResult<T> result = new CSearchIndexResult<T>()
			{
				SearchValue = valueToSearch,
				MaxResult = SearchResultCountMax,
				Result = new T[0]
			};
			try
			{
				if (string.IsNullOrWhiteSpace(valueToSearch) || !ExistsIndex())
					return result;

				string token = string.Join(" ", valueToSearch.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(t => QueryParserBase.Escape(t) + "*"));
				JObject request = JObject.Parse(SearchRequestJson
					.Replace("${TOKEN}", JsonConvert.ToString(token).Trim('"'))
					.Replace("${SIZE}", SearchResultCountMax.ToString()));
				int size = request.Value<int?>("size") ?? SearchResultCountMax;
				result.MaxResult = size;

				QueryParser parser = new QueryParser(VERSION, CONTENT, _analyzer) { DefaultOperator = Operator.AND, AllowLeadingWildcard = true };
				BooleanQuery query = new BooleanQuery();
				query.Add(parser.Parse(request.Value<string>("query")), Occur.MUST);
				foreach (object match in matches ?? new object[0])
				{
					if (match == null)
						continue;
					bool isString = match is string;
					BooleanQuery anyKey = new BooleanQuery();
					foreach (PropertyInfo key in isString ? _stringKeys : _numberKeys)
						anyKey.Add(new TermQuery(new Term(key.Name, isString ? (string)match : Convert.ToInt64(match).ToString())), Occur.SHOULD);
					query.Add(anyKey, Occur.MUST);
				}

				string[] guids;
				lock (_lock)
				{
					using (Lucene.Net.Store.Directory directory = openDirectory())
					using (DirectoryReader reader = DirectoryReader.Open(directory))
					{
						IndexSearcher searcher = new IndexSearcher(reader);
						TopDocs topDocs = searcher.Search(query, Math.Max(1, size));
						result.Count = topDocs.TotalHits;
						guids = topDocs.ScoreDocs.Take(size).Select(d => searcher.Doc(d.Doc).Get(GUID)).ToArray();
					}
				}
				result.Result = load(guids);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		#endregion

		#region Private

		private Lucene.Net.Store.Directory openDirectory()
		{
			return Lucene.Net.Store.FSDirectory.Open(new DirectoryInfo(IndexPath));
		}

		/// <summary>
		/// Opens the index for writing (made when missing), runs the action and commits.
		/// </summary>
		private void write(Action<IndexWriter> action)
		{
			lock (_lock)
			{
				System.IO.Directory.CreateDirectory(IndexPath);
				using (Lucene.Net.Store.Directory directory = openDirectory())
				using (IndexWriter writer = new IndexWriter(directory, new IndexWriterConfig(VERSION, _analyzer) { OpenMode = OpenMode.CREATE_OR_APPEND }))
				{
					action(writer);
					writer.Commit();
				}
			}
		}

		private void add(IndexWriter writer, T item)
		{
			string guid = (string)_guid.GetValue(item);
			if (string.IsNullOrEmpty(guid))
				return;

			Document document = new Document();
			document.Add(new StringField(GUID, guid, Field.Store.YES));
			foreach (PropertyInfo key in _stringKeys)
			{
				object value = key.GetValue(item);
				IEnumerable<string> values = value is string ? new[] { (string)value } : value as IEnumerable<string>;
				foreach (string one in (values ?? new string[0]).Where(v => !string.IsNullOrEmpty(v)))
					document.Add(new StringField(key.Name, one, Field.Store.NO));
			}
			foreach (PropertyInfo key in _numberKeys)
				document.Add(new StringField(key.Name, Convert.ToInt64(key.GetValue(item)).ToString(), Field.Store.NO));
			string text = string.Join(" ", _texts.Select(p => (string)p.GetValue(item)).Where(v => !string.IsNullOrWhiteSpace(v)));
			document.Add(new TextField(CONTENT, text, Field.Store.NO));

			writer.UpdateDocument(new Term(GUID, guid), document);
		}

		/// <summary>
		/// The objects of the given guids from the database, in the order of the guids.
		/// </summary>
		private T[] load(string[] guids)
		{
			if (guids.Length == 0)
				return new T[0];
			ParameterExpression item = Expression.Parameter(typeof(T), "item");
			Expression<Func<T, bool>> inGuids = Expression.Lambda<Func<T, bool>>(
				Expression.Call(typeof(Enumerable), nameof(Enumerable.Contains), new[] { typeof(string) }, Expression.Constant(guids), Expression.Property(item, _guid)),
				item);
			Dictionary<string, T> items = CContext.Database.Queryable<T>().Where(inGuids).ToList().ToDictionary(i => (string)_guid.GetValue(i));
			return guids.Where(g => items.ContainsKey(g)).Select(g => items[g]).ToArray();
		}

		#endregion
	}
}
