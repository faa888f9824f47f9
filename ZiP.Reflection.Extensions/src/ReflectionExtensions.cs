/*
 * Caches reflection lookups in static thread-safe dictionaries that live for the whole process and
 * are shared by every caller. GetPropertyInfosCached checks its dictionary first, falls back to
 * Type.GetProperties on a miss, and stores the result, so later calls with the same type and flags
 * skip reflection.
 */
namespace ZiP.Reflection.Extensions
{
    #region

    using System;
    using System.Collections.Concurrent;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    #endregion

    /// <summary>
    ///     Definition of ReflectionExtensions.
    /// </summary>
    public static class ReflectionExtensions
    {
        #region Static Fields

        /// <summary>
        /// Keys holding a Type[] match only the same array instance, because tuple equality
        /// compares arrays by reference, not by their elements.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, Type[]>, Type> GenericTypeCache =
            new ConcurrentDictionary<Tuple<Type, Type[]>, Type>();

        private static readonly ConcurrentDictionary<Tuple<Type, string, Type[]>, MethodInfo>
            MethodInfoCache =
                new ConcurrentDictionary<Tuple<Type, string, Type[]>, MethodInfo>();

        private static readonly ConcurrentDictionary<Tuple<MethodInfo, Type[]>, MethodInfo>
            GenericMethodCache =
                new ConcurrentDictionary<Tuple<MethodInfo, Type[]>, MethodInfo>();

        private static readonly ConcurrentDictionary<Tuple<Type, BindingFlags>, PropertyInfo[]> PropertyInfosCache =
            new ConcurrentDictionary<Tuple<Type, BindingFlags>, PropertyInfo[]>();

        private static readonly ConcurrentDictionary<Tuple<Type, string>, PropertyInfo>
            PropertyInfoByTypeAndNameCache =
                new ConcurrentDictionary<Tuple<Type, string>, PropertyInfo>();

        private static readonly ConcurrentDictionary<Type, Attribute[]> TypeAttributesCache =
            new ConcurrentDictionary<Type, Attribute[]>();

        private static readonly
            ConcurrentDictionary<Tuple<Type, Type>, Attribute[]>
            TypeAttributesByAttributeTypeCache =
                new ConcurrentDictionary<Tuple<Type, Type>, Attribute[]>();

        private static readonly ConcurrentDictionary<PropertyInfo, Attribute[]>
            PropertyInfoAttributesCache =
                new ConcurrentDictionary<PropertyInfo, Attribute[]>();

        private static readonly
            ConcurrentDictionary<Tuple<PropertyInfo, Type>, Attribute[]>
            PropertyInfoAttributesByAttributeTypeCache =
                new ConcurrentDictionary<Tuple<PropertyInfo, Type>, Attribute[]>();

        private static readonly
            ConcurrentDictionary<Tuple<Type, Type[]>, ConstructorInfo>
            ConstructorInfosCache =
                new ConcurrentDictionary<Tuple<Type, Type[]>, ConstructorInfo>();

        private static readonly ConcurrentDictionary<PropertyInfo, Func<object, object>>
            GettersCache =
                new ConcurrentDictionary<PropertyInfo, Func<object, object>>();

        private static readonly ConcurrentDictionary<PropertyInfo, Action<object, object>>
            SettersCache =
                new ConcurrentDictionary<PropertyInfo, Action<object, object>>();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Defaults to public instance properties. Every caller with the same type and flags gets
        /// the same cached array, so changing its elements changes what later callers see.
        /// </summary>
        public static PropertyInfo[] GetPropertyInfosCached(
            this Type type,
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public)
        {
            PropertyInfo[] propertyInfos;

            // The null check runs before any tuple is built, so a null type never reaches the
            // cache.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            // Each call builds a new tuple, but tuples compare their items by value, so an equal
            // type and flags still find the stored entry.
            if (PropertyInfosCache.TryGetValue(Tuple.Create(type, bindingFlags), out propertyInfos))
            {
                return propertyInfos;
            }

            // On a miss, two threads racing here may both call GetProperties, which costs extra
            // work but gives equal results.
            propertyInfos = type.GetProperties(bindingFlags);

            // If another thread stored an entry first, the update lambda replaces it with this
            // call's array, so the last writer wins.
            PropertyInfosCache.AddOrUpdate(
                Tuple.Create(type, bindingFlags),
                propertyInfos,
                (key, cachedInfos) => propertyInfos);

            return propertyInfos;
        }

        #endregion
    }
}
