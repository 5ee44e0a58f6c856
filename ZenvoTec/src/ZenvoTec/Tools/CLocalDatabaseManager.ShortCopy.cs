/*
 * Stores one document per type in a LiteDB file opened by Init, which must run before Save or
 * Load.
 */
using LiteDB;
using System;
using TWS_Logger;
using ZenvoTec.Interfaces;

namespace ZenvoTec.Tools
{
    public class CLocalDatabaseManager
    {
        LiteDatabase _database;
        String _filename;
        public CLocalDatabaseManager() { }

        public void Init(string filename)
        {
            _filename = filename;

            _database = new LiteDatabase(_filename);
        }
        
        public void Save<T>(T document)
        {
            _database.GetCollection<T>().Upsert(document);
        }

        public T Load<T>() where T : ILiteDatabase, new()
        {
			// Each type keeps one record at Id 1; if it is missing, a new T with Id 1 is stored
			// and returned.
			T data = _database.GetCollection<T>().FindById(1);

            if (data == null)
            {
                data = new T()
				{
					Id = 1
				};
                
                Save(data);
            }

            return data;
        }
    }
}
