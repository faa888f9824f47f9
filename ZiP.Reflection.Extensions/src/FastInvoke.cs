namespace ZiP.Reflection.Extensions
{
    #region

    using System;
    using System.Linq.Expressions;
    using System.Reflection;

    #endregion

    /// <summary>
    ///     The fast invoke class.
    /// </summary>
    public static class FastInvoke
    {
        /// <summary>
        ///     The build untyped setter.
        /// </summary>
        /// <param name="propertyInfo">
        ///     The property info.
        /// </param>
        /// <returns>
        ///     The <see cref="Action" />.
        /// </returns>
        public static Action<object, object> BuildUntypedSetter(PropertyInfo propertyInfo)
        {
            var targetType = propertyInfo.DeclaringType;
            var methodInfo = propertyInfo.GetSetMethod();
            var exTarget = Expression.Parameter(typeof (object), "t");
            var exValue = Expression.Parameter(typeof (object), "p");
            var lambda =
                Expression.Lambda<Action<object, object>>(
                    Expression.Call(
                        Expression.Convert(exTarget, targetType),
                        methodInfo,
                        Expression.Convert(exValue, propertyInfo.PropertyType)),
                    exTarget,
                    exValue);

            return lambda.Compile();
        }

        /// <summary>
        ///     The build untyped getter.
        /// </summary>
        /// <param name="propertyInfo">
        ///     The property info.
        /// </param>
        /// <returns>
        ///     The <see cref="Func" />.
        /// </returns>
        public static Func<object, object> BuildUntypedGetter(PropertyInfo propertyInfo)
        {
            var methodInfo = propertyInfo.GetGetMethod();
            var exTarget = Expression.Parameter(typeof (object), "t");
            var exBody = Expression.Call(Expression.Convert(exTarget, propertyInfo.DeclaringType), methodInfo);
            var exBody2 = Expression.Convert(exBody, typeof (object));
            var lambda = Expression.Lambda<Func<object, object>>(exBody2, exTarget);

            return lambda.Compile();
        }
    }
}
