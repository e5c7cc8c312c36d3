using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Selvania.Model
{
    /// <summary>
    /// this.Set(ref field, value, q => q.Prop) 的实现：写入字段并以属性名发出通知。
    /// </summary>
    public static class PropertyChangedBaseExtensions
    {
        /// <summary>
        /// checkEquals 为 true 时，值未变化则不写入也不通知。
        /// </summary>
        public static void Set<TModel, TValue>(this TModel model, ref TValue field, TValue value,
            Expression<Func<TModel, TValue>> property, bool checkEquals = false) where TModel : PropertyChangedBase
        {
            if (checkEquals && EqualityComparer<TValue>.Default.Equals(field, value)) return;
            field = value;
            var member = property.Body as MemberExpression;
            model.OnPropertyChanged(member != null ? member.Member.Name : null);
        }
    }
}
