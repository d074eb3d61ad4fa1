using AutoMapper;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SQLiteRepository
{
    public abstract class SQLiteRepositoryBase<T, U> where T : class, new() where U : class, T, new()
    {
        public MapperConfiguration Config;
        /// <summary>
        /// The connection to the SQLite Database.
        /// </summary>
        protected readonly SQLiteConnection connection;

        /// <summary>
        /// The specific name of the table
        /// </summary>
        protected readonly string TableName;
        private bool mapCreated;
        /// <summary>
        /// Insert onlly whant is needed on the sub class. Not the whole classes
        /// </summary>
        /// <param name="entities"></param>
        protected abstract void LoadSubEntities(IEnumerable<T> entities);

        #region Constructors
        public SQLiteRepositoryBase() : this(DependencyService.Get<ISQLite>().GetConnection()) { }
        /// <summary>
        /// Creates a new repository with the specified connection.
        /// </summary>
        /// <param name="connection">specific connection</param>
        public SQLiteRepositoryBase(SQLiteConnection connection)
        {
            Config = new MapperConfiguration(cfg => cfg.CreateMap<T, U>());
            
            this.connection = connection;

            if (this.connection != null)
            {
                //creates the table in the base
                connection.CreateTable<U>();
                //associates the current table name
                TableName = typeof(U).Name;
            }
        }
        #endregion

        /// <summary>
        /// Tells wether the connection to the SQLite exists.
        /// </summary>
        /// <returns>true if connection is established, else otherwise</returns>
        public bool IsConnected()
        {
            return connection != null;
        }

        #region Retrieve functions
        /// <summary>
        /// Retrieves all the entities from the database.
        /// </summary>
        public IEnumerable<T> GetAll()
        {
            // get all entities
            var entities = CastEntities(connection.Table<U>());
            
            // load their sub entities
            LoadSubEntities(entities);
            
            return entities;
        }

        /// <summary>
        /// Executes the query SELECT * WHERE {type} = {value}
        /// </summary>
        public T Get(int id)
        {
            T entity = connection.Get<U>(id);
            LoadSubEntities(new[]{entity});
            return entity;
        }

        public T Get(Object id)
        {
            T entity = connection.Get<U>(id);
            if (entity != null)
            {
                LoadSubEntities(new[]{entity});
            }
            return entity;
        }
        /// <summary>
        /// Executes the query SELECT * WHERE {conditions}
        /// </summary>
        public T FirstOrDefault(string query, params object[] args)
        {
            return Query(query, args).FirstOrDefault();
        }
        
        public T SingleOrDefault()
        {
            return GetAll().SingleOrDefault();
        }
        
        public T FirstOrDefault()
        {
            return GetAll().FirstOrDefault();
        }
        /// <summary>
        /// Executes the query SELECT * WHERE {conditions}
        /// </summary>
        /// <param name="conditions">It should not contain the WHERE keyword.</param>
        /// <param name="args">Parameters in the keyword. e.g. for a.x = ? and a.y = ? , the array is length two</param>
        /// <returns>An Enumeration</returns>
        public IEnumerable<T> Query(string conditions, params object[] args) 
        {
            // creates the queryy
            var query = "SELECT * FROM [" + TableName + "] WHERE " + conditions;

            // executes the query and returns the entities
            var entities = CastEntities(connection.Query<U>(query, args));
            
            // retrieves the sub entities
            LoadSubEntities(entities);
            return entities;
        }
        #endregion

        #region Insert and Update
        /// <summary>
        /// Inserts the entity in the database.
        /// </summary>
        public void Add(T entity)
        {
            // creates the mapped enttiy.
            var proxiEntity = ConvertEntityToProxyType(entity);
            
            // insert it
            connection.Insert(proxiEntity);
            
            // process the add
            OnAddOrUpdate(new []{entity});
        }

        /// <summary>
        /// Inserts all entities in the database with one transaction
        /// </summary>
        public void AddAll(IEnumerable<T> entities)
        {
            // converts the entities into mapped entities
            var proxyEntities = ConvertEntitiesToProxyType(entities);
            
            // insert into database
            connection.InsertAll(proxyEntities, true);
            
            // add additioonnal data
            OnAddOrUpdate(entities);
        }

        /// <summary>
        /// Inserts or replaces the entity in the database.
        /// </summary>
        public void AddOrUpdate(T entity)
        {           
            // converts the entity into mapped entity
            var proxiEntity = ConvertEntityToProxyType(entity);
            
            // insert or replaces it
            connection.InsertOrReplace(proxiEntity);
            
            // add additional info
            OnAddOrUpdate(new []{entity});
        }

        /// <summary>
        /// Inserts or replaces all entities in the database, one by one
        /// </summary>
        public void AddOrUpdateAll(IEnumerable<T> entities)
        {
            // goes all over the entities 
            foreach (var entity in entities)
            {
                Config.CreateMapper();
                connection.InsertOrReplace(ConvertEntityToProxyType(entity));
            }
            
            OnAddOrUpdate(entities);
        }


        protected virtual void OnAddOrUpdate(IEnumerable<T> entities)
        {
            
        }
        private U ConvertEntityToProxyType(T entity)
        {
            U proxyEntity;
           
            // if the entity is already of the right type
            if (entity is U converted)
            {
                proxyEntity = converted;

            }
            else
            {
                // create the mapper
                var mapper = Config.CreateMapper();
                
                // map the value
                proxyEntity = new U();
                mapper.Map(entity, proxyEntity);
            }
            return proxyEntity;
        }

        private IEnumerable<U> ConvertEntitiesToProxyType(IEnumerable<T> entities)
        {
            // create a list with capacity equal to entities' count
            var proxyEntites = new List<U>(entities.Count());
            
            // goes through the list
            foreach (var entity in entities)
            {
                // add to the list the converted value
                proxyEntites.Add(ConvertEntityToProxyType(entity));
            }


            return proxyEntites;
        }

        private IEnumerable<T> CastEntities(IEnumerable<U> proxyEntities)
        {
            // create a list with capacity equal to the enumeration's count
            var entities = new List<T>(proxyEntities.Count());
            
            // goes throug the list
            foreach (var proxyEntity in proxyEntities)
            {
                entities.Add(proxyEntity);
            }

            return entities;
        }
        #endregion

        #region Delete functions
        /// <summary>
        /// Deletes all the values from the table.
        /// </summary>
        public int Clear()
        {
            OnBeforeClear();
            return connection.DeleteAll<U>();
        }

        /// <summary>
        /// Deletes the specific entity from the database.
        /// </summary>
        public int Delete(T entity)
        {
            var proxiEntity = ConvertEntityToProxyType(entity);
            
            OnBeforeDelete(new []{entity});
            
            return connection.Delete(proxiEntity);
        }

        /// <summary>
        /// Deletes all entries that satisfy the query 
        /// </summary>
        /// <param name="query">
        /// It should not contain the WHERE keyword.
        /// </param>
        /// <param name="args">
        /// Parameters in the keyword. e.g. for a.x = ? and a.y = ? , the array is length two
        /// </param>
        /// <returns>The number of deleted entities</returns>
        public int Delete(string query, params object[] args)
        {
            // retrieves all entities that satisfy the query.
            var entities = Query(query, args);

            return DeleteAll(entities);
        }

        public int DeleteAll(IEnumerable<T> entities)
        {
            int count = 0;
            
            OnBeforeDelete(entities);
            
            foreach (var entity in entities)
            {
                count += connection.Delete(ConvertEntityToProxyType(entity));
            }

            return count;
        }

        protected virtual void OnBeforeClear()
        {
                    
        }
        protected virtual void OnBeforeDelete(IEnumerable<T> entities)
        {
            
        }
        #endregion
        
        #region 
        public void CloseConnection()
        {
            connection?.Close();
        }

        /// <summary>
        /// Tells whether the repository contains any item
        /// </summary>
        public bool HasItems => connection.Table<U>().Any();
        #endregion
    }
}
