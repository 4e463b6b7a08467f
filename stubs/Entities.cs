// Stand-in for Unity's Entities package: components, systems and the world, as far as the game's
// system calls them. Whether a system would update is judged from its RequireForUpdate calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Unity.Entities;

public interface IComponentData
{
}

public interface ISystem
{
    void OnCreate(ref SystemState state);
}

public class FixedStepSimulationSystemGroup
{
}

public class UpdateInGroupAttribute : Attribute
{
    public UpdateInGroupAttribute(Type groupType)
    {
    }

    public bool OrderFirst { get; set; }
}

public class EntityManager
{
    private readonly List<Type[]> entities = new();

    public void CreateEntity(params Type[] types) => entities.Add(types);

    internal bool Matches(EntityQuery query) => entities.Any(entity => query.types.All(entity.Contains));
}

public class EntityQuery
{
    internal Type[] types;
}

public class EntityQueryBuilder
{
    private readonly List<Type> types = new();

    public EntityQueryBuilder WithAll<T1, T2>()
    {
        types.Add(typeof(T1));
        types.Add(typeof(T2));
        return this;
    }

    public EntityQuery Build() => new EntityQuery { types = types.ToArray() };
}

public static class SystemAPI
{
    public static EntityQueryBuilder QueryBuilder() => new EntityQueryBuilder();
}

public class SystemState
{
    private readonly List<EntityQuery> required = new();
    public EntityManager EntityManager { get; internal init; }

    public void RequireForUpdate<T>() => required.Add(new EntityQuery { types = new[] { typeof(T) } });

    public void RequireForUpdate(EntityQuery query) => required.Add(query);

    // The system would update now: each required query matches one of the world's entities.
    public bool ShouldRunSystem() => required.All(EntityManager.Matches);
}

public class World
{
    public EntityManager EntityManager { get; } = new EntityManager();

    // Creates the system and runs its OnCreate; the state answers whether it would update.
    public SystemState CreateSystem<T>() where T : struct, ISystem
    {
        SystemState state = new SystemState { EntityManager = EntityManager };
        new T().OnCreate(ref state);
        return state;
    }
}
