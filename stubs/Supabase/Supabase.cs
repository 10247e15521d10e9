// Stand-in for the Supabase client of the hosted licence server, which cannot be had here. It is
// not a server: it always refuses. Every query answers with no rows, nothing is stored, and it
// never throws, so no licence is ever found and no call passes for a network failure.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Supabase.Postgrest;
using Supabase.Postgrest.Models;
using Supabase.Postgrest.Responses;

namespace Supabase
{
    public class SupabaseOptions
    {
        public bool AutoConnectRealtime { get; set; }
    }

    public class Client
    {
        public Client(string url, string key, SupabaseOptions options) { }

        public Task<Client> InitializeAsync() => Task.FromResult(this);

        public Table<T> From<T>() where T : BaseModel => new Table<T>();
    }
}

namespace Supabase.Postgrest
{
    public class Table<T> where T : BaseModel
    {
        public Table<T> Where(Func<T, bool> predicate) => this;

        public Task<ModeledResponse<T>> Get() => Task.FromResult(new ModeledResponse<T>());

        public Task<ModeledResponse<T>> Update(T model) => Task.FromResult(new ModeledResponse<T>());
    }
}

namespace Supabase.Postgrest.Responses
{
    public class ModeledResponse<T>
    {
        public List<T> Models { get; } = new List<T>();
    }
}

namespace Supabase.Postgrest.Models
{
    public abstract class BaseModel { }
}

namespace Supabase.Postgrest.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string name) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
        public PrimaryKeyAttribute(string columnName, bool shouldInsert) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public ColumnAttribute(string columnName) { }
    }
}
