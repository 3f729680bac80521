using System;

namespace TypeReferences
{
	/// <summary>
	/// Constraints Type selection to classes that implement the specified type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ClassImplementsAttribute : ClassTypeConstraintAttribute
	{
		/// <summary>
		/// Constructs new ClassImplements attribute.
		/// </summary>
		public ClassImplementsAttribute() {
		}

		/// <summary>
		/// Constructs new ClassImplements attribute with a Type supplied.
		/// </summary>
		/// <param name="interfaceType">
		/// Interface type which selectable classes must implement.
		/// </param>
		public ClassImplementsAttribute(Type interfaceType) {
			this.InterfaceType = interfaceType;
		}

		/// <summary>
		/// Gets type selectable classes must implement.
		/// </summary>
		public Type InterfaceType { get; private set; }
		
		/// <summary>
		/// Test if Class constraint is satisfied by checking implemented interfaces.
		/// </summary>
		/// <param name="type">
		/// Type to check.
		/// </param>
		/// <returns>
		/// `true` if implements specified interface, `false` otherwise.
		/// </returns>
		public override bool IsConstraintSatisfied(Type type) {
			if (base.IsConstraintSatisfied(type)) {
				// GetInterfaces also lists interfaces inherited from base classes or other
				// interfaces. Matching is exact, so an open generic never equals its constructed
				// forms.
				foreach (Type i in type.GetInterfaces()) {
					if (i == InterfaceType) {
						return true;
					}
				}
			}
			
			// Also false when the base constraint fails or InterfaceType is unset.
			return false;
		}
	}
}
