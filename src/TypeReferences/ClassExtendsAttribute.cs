using System;

namespace TypeReferences
{
	/// <summary>
	/// Only one per class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public sealed class ClassExtendsAttribute : ClassTypeConstraintAttribute
	{
		/// <summary>
		/// Constructs new ClassExtends attribute.
		/// </summary>
		public ClassExtendsAttribute() {
		}

		/// <summary>
		/// Constructs new ClassExtends attribute with a Type supplied.
		/// </summary>
		/// <param name="baseType">
		/// Type to extend from, no default value.
		/// </param>
		public ClassExtendsAttribute(Type baseType) {
			this.BaseType = baseType;
		}

		/// <summary>
		/// Gets extension type.
		/// </summary>
		public Type BaseType { get; private set; }
		
		/// <summary>
		/// Test if Class constraint is satisfied by checking base type.
		/// </summary>
		/// <param name="type">
		/// Type to check.
		/// </param>
		/// <returns>
		/// `true` if extends specified type, `false` otherwise.
		/// </returns>
		public override bool IsConstraintSatisfied(Type type) {
			// BaseType itself is rejected, so only strict subtypes pass. BaseType must be set,
			// because the parameterless constructor leaves it null.
			return base.IsConstraintSatisfied(type) && BaseType.IsAssignableFrom(type) && type != BaseType;
		}
	}
}
