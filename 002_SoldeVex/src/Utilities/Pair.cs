namespace SoldeVex.Utilities
  {
	/// <summary>
	/// Pair.
	/// </summary>
	public class Pair
	{
		/// <summary>
		/// Untyped pair whose elements can be changed after construction.
		/// </summary>
		private object m_obj1;
		private object m_obj2;

		/// <summary>
		/// Initialises a new instance of the Pair class with the given elements.
		/// </summary>
		/// <param name="obj1">The first element.</param>
		/// <param name="obj2">The second element.</param>
		public Pair(object obj1, object obj2)
		{
			m_obj1 = obj1;
			m_obj2 = obj2;
		}

		/// <summary>
		/// Gets and Sets the first element of the pair.
		/// </summary>
		public object First
		{
			get {return m_obj1;}
			set {m_obj1 = value;}
		}

		/// <summary>
		/// Gets and Sets the second element of the pair.
		/// </summary>
		public object Second
		{
			get {return m_obj2;}
			set {m_obj2 = value;}
		}	
	} // End of class Pair

	/// <summary>
	/// Pair.
	/// </summary>
	public class Pair<T1,T2>
  {
		/// <summary>
		/// Both elements can be set after construction, so Copy gives an independent pair holder,
		/// but reference-type elements are shared between the two.
		/// </summary>
		private T1 m_obj1;
		private T2 m_obj2;

		/// <summary>
		/// Initialises a new instance of the Pair class with the given elements.
		/// </summary>
		/// <param name="obj1">The first element.</param>
		/// <param name="obj2">The second element.</param>
		public Pair(T1 obj1, T2 obj2)
		{
			m_obj1 = obj1;
			m_obj2 = obj2;
		}

		/// <summary>
		/// Gets and Sets the first element of the pair.
		/// </summary>
		public T1 First
		{
			get {return m_obj1;}
			set {m_obj1 = value;}
		}

		/// <summary>
		/// Gets and Sets the second element of the pair.
		/// </summary>
		public T2 Second
		{
			get {return m_obj2;}
			set {m_obj2 = value;}
    }

    /// <summary>
    /// Copy a given Pair.
    /// </summary>
    public static Pair<T1, T2> Copy(Pair<T1, T2> pairSource)
    {
      // Throws NullReferenceException when pairSource is null.
      return new Pair<T1, T2>(pairSource.m_obj1, pairSource.m_obj2);
    }

  } // End of class Pair
}
