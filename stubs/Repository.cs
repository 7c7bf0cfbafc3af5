// Stand-in for the maker's platform repositories (RalteVex.Interfaces.Repository), which are not here:
// the members that src/ calls, with one implementation over EF Core's DbContext.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace RalteVex.Interfaces.Repository
{
    public interface IReadOnlyRepository<T> where T : class
    {
        List<T> GetData(Expression<Func<T, bool>> predicate, params Expression<Func<T, object>>[] includes);
        T GetFirst(Expression<Func<T, bool>> predicate);
    }

    public interface IWriteOnlyRepository<T> where T : class
    {
        T InsertData(T entity);
        List<T> UpdateData(Expression<Func<T, bool>> predicate, Action<T> update);
        int DeleteData(Expression<Func<T, bool>> predicate);
    }

    public class Repository<T> : IReadOnlyRepository<T>, IWriteOnlyRepository<T> where T : class
    {
        private readonly DbContext _context;

        public Repository(DbContext context)
        {
            _context = context;
        }

        public List<T> GetData(Expression<Func<T, bool>> predicate, params Expression<Func<T, object>>[] includes)
        {
            IQueryable<T> query = _context.Set<T>();
            foreach (var include in includes)
            {
                query = query.Include(include);
            }
            return query.Where(predicate).ToList();
        }

        public T GetFirst(Expression<Func<T, bool>> predicate)
        {
            return _context.Set<T>().FirstOrDefault(predicate);
        }

        public T InsertData(T entity)
        {
            _context.Set<T>().Add(entity);
            _context.SaveChanges();
            return entity;
        }

        public List<T> UpdateData(Expression<Func<T, bool>> predicate, Action<T> update)
        {
            var entities = _context.Set<T>().Where(predicate).ToList();
            entities.ForEach(update);
            _context.SaveChanges();
            return entities;
        }

        public int DeleteData(Expression<Func<T, bool>> predicate)
        {
            var entities = _context.Set<T>().Where(predicate).ToList();
            _context.Set<T>().RemoveRange(entities);
            _context.SaveChanges();
            return entities.Count;
        }
    }
}
