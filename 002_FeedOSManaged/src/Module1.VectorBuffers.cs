/*
 * Manages raw storage for a family of growable arrays of native element types. Each array keeps
 * three pointer slots at int offsets 1, 2 and 3 of its container: start of data, end of used
 * elements, and end of allocated space. For each element type there is a reserve routine that
 * allocates and sets the slots, and a range routine for per-element teardown between two pointers.
 * A tidy routine tears down the used elements, frees the block and zeroes the slots, and a
 * deallocate routine frees a block. Reserve must come before any use of the slots; after tidy the
 * slots are null, so a second tidy does nothing. Checked iterators pair a container pointer with
 * an element pointer and are validated against the container's first and last slots when built and
 * when compared.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Frees a block of PolymorphicInstrumentCode elements with delete; the container and the
	/// element count are not read.
	/// </summary>
	internal static unsafe void bga(std.ie *c, FeedOS.PolymorphicInstrumentCode *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserves room for _Capacity MarketBranchContent elements of 64 bytes each. The three slots
	/// are zeroed first, so a zero capacity returns false and leaves an empty array with no block.
	/// Above 67108863 elements blu is called; 67108863 * 64 = 4294967232 is the largest such byte
	/// count that fits in 32 bits. On success first and last both point at the new block, so the
	/// array has no elements yet, and the end slot is first + capacity * 64; capacity 3 gives first
	/// + 192.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bgb(std.es *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (67108863u < _Capacity)
		{
			blu();
		}
		// The container pointer itself is passed as the allocator argument to blv.
		FeedOS.Types.MarketBranchContent *d = blv((std.ih *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* MarketBranchContent* */
		*((int *) c + 2) = (int) ((int) d); /* MarketBranchContent* */
		*((int *) c + 3) = (int) ((int) _Capacity * 64 + (nint) d); /* MarketBranchContent* */
		return true;
	}

	/// <summary>
	/// Runs teardown over the MarketBranchContent range [_First, _Last) through bot, passing the
	/// container as the allocator; an empty range has _First equal to _Last.
	/// </summary>
	internal static unsafe void bgc(std.es *c, FeedOS.Types.MarketBranchContent *_First, FeedOS.Types.MarketBranchContent *_Last)
	{
		std._Nonscalar_ptr_iterator_tag d, m;
		d = m;
		bot(_First, _Last, (std.ih *) ((int) c), d);
	}

	/// <summary>
	/// Releases the array. When the first slot is non-null, the used range from first to last is
	/// torn down through bot before the block is deleted, so element cleanup runs while the memory
	/// is still allocated. All three slots are then zeroed in every case, so an array that was
	/// never reserved, or was already released, only gets its slots rezeroed.
	/// </summary>
	internal static unsafe void bgd(std.es *c)
	{
		uint d = (uint) *((int *) c + 1);
		if (d != (uint) 0u)
		{
			std._Nonscalar_ptr_iterator_tag m, n;
			m = n;
			bot((FeedOS.Types.MarketBranchContent *) d, (FeedOS.Types.MarketBranchContent *) (*((int *) c + 2)), (std.ih *) ((int) c), m);
			delete((void*) (*((int *) c + 1)));
		}
		*((int *) c + 1) = 0; // MarketBranchContent*
		*((int *) c + 2) = 0; // MarketBranchContent*
		*((int *) c + 3) = 0; // MarketBranchContent*
	}

	/// <summary>
	/// Returns the container pointer unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.kw *bge(std.kw *c, std.ih *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.ih *bgf(std.ih *c, std.ih *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a MarketBranchContent block; the count argument is ignored.
	/// </summary>
	internal static unsafe void bgg(std.ih *c, FeedOS.Types.MarketBranchContent *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Same reserve scheme for VariableIncrementPriceBand at 24 bytes each. Above 178956970
	/// elements blx is called, since 178956970 * 24 = 4294967280 is the largest fitting byte count.
	/// Capacity 10 puts the end slot at first + 240.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bgh(std.et *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (178956970u < _Capacity)
		{
			blx();
		}
		FeedOS.Types.VariableIncrementPriceBand *d = bly((std.ij *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* VariableIncrementPriceBand* */
		*((int *) c + 2) = (int) ((int) d); /* VariableIncrementPriceBand* */
		*((int *) c + 3) = (int) ((int) _Capacity * 24 + (nint) d); /* VariableIncrementPriceBand* */
		return true;
	}

	/// <summary>
	/// The body is empty, so ranges of VariableIncrementPriceBand get no per-element teardown.
	/// </summary>
	internal static unsafe void bgi(std.et *c, FeedOS.Types.VariableIncrementPriceBand *_First, FeedOS.Types.VariableIncrementPriceBand *_Last)
	{
	}

	/// <summary>
	/// Unlike the MarketBranchContent tidy, this deletes the block directly with no element pass,
	/// then zeroes the three slots; a null first slot skips the delete.
	/// </summary>
	internal static unsafe void bgj(std.et *c)
	{
		uint d = (uint) *((int *) c + 1);
		if (d != (uint) 0u)
		{
			delete((void*) d);
		}
		*((int *) c + 1) = 0; // VariableIncrementPriceBand*
		*((int *) c + 2) = 0; // VariableIncrementPriceBand*
		*((int *) c + 3) = 0; // VariableIncrementPriceBand*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.kx *bgk(std.kx *c, std.ij *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.ij *bgl(std.ij *c, std.ij *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a VariableIncrementPriceBand block; the count is ignored.
	/// </summary>
	internal static unsafe void bgm(std.ij *c, FeedOS.Types.VariableIncrementPriceBand *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for pairs of MarketBranch and MarketBranchContent at 28 bytes each. Above 153391689
	/// elements bma is called, since 153391689 * 28 = 4294967292. Capacity 2 puts the end slot at
	/// first + 56.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bgn(std.eu *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (153391689u < _Capacity)
		{
			bma();
		}
		std.bm *d = bmb((std.il *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* pair<MarketBranch, MarketBranchContent>* */
		*((int *) c + 2) = (int) ((int) d); /* pair<MarketBranch, MarketBranchContent>* */
		*((int *) c + 3) = (int) ((int) _Capacity * 28 + (nint) d); /* pair<MarketBranch, MarketBranchContent>* */
		return true;
	}

	/// <summary>
	/// Walks from _First to _Last in 28-byte steps, calling ckh on each pair. Equal pointers mean
	/// an empty range and skip the loop. Otherwise the loop stops only on landing exactly at _Last,
	/// so the distance must be a multiple of 28; an 84-byte range calls ckh three times.
	/// </summary>
	internal static unsafe void bgo(std.eu *c, std.bm *_First, std.bm *_Last)
	{
		std.bm *d = _First;
		if ((int) _First != (int) _Last)
		{
			do
			{
				ckh(d);
				d = (std.bm *) ((int) d + 28);
			} while ((int) d != (int) _Last);
		}
	}

	/// <summary>
	/// Inlines the same 28-byte ckh pass over the used range read from slots 1 and 2, then deletes
	/// the block and zeroes the slots.
	/// </summary>
	internal static unsafe void bgp(std.eu *c)
	{
		std.bm *d, m;
		uint n = (uint) *((int *) c + 1);
		if (n != (uint) 0u)
		{
			m = (std.bm *) (*((int *) c + 2));
			d = (std.bm *) n;
			if ((int) d != (int) m)
			{
				do
				{
					ckh(d);
					d = (std.bm *) ((int) d + 28);
				} while ((int) d != (int) m);
			}
			// Slot 1 is read again here; it still holds the same address as n, because the loop
			// does not write the container.
			delete((void*) (*((int *) c + 1)));
		}
		*((int *) c + 1) = 0; // pair<MarketBranch, MarketBranchContent>*
		*((int *) c + 2) = 0; // pair<MarketBranch, MarketBranchContent>*
		*((int *) c + 3) = 0; // pair<MarketBranch, MarketBranchContent>*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.ky *bgq(std.ky *c, std.il *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.il *bgr(std.il *c, std.il *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a pair block; the count is ignored.
	/// </summary>
	internal static unsafe void bgs(std.il *c, std.bm *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for FOSInstrumentCode at 4 bytes each. Above 1073741823 elements bmd is called,
	/// since 1073741823 * 4 = 4294967292. Capacity 5 puts the end slot at first + 20.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bgt(std.ev *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (1073741823u < _Capacity)
		{
			bmd();
		}
		FeedOS.FOSInstrumentCode *d = bme((std.io *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* FOSInstrumentCode* */
		*((int *) c + 2) = (int) ((int) d); /* FOSInstrumentCode* */
		*((int *) c + 3) = (int) ((int) _Capacity * 4 + (nint) d); /* FOSInstrumentCode* */
		return true;
	}

	/// <summary>
	/// The body is empty, so FOSInstrumentCode ranges get no per-element teardown.
	/// </summary>
	internal static unsafe void bgu(std.ev *c, FeedOS.FOSInstrumentCode *_First, FeedOS.FOSInstrumentCode *_Last)
	{
	}

	/// <summary>
	/// Deletes the block without an element pass when the first slot is non-null, then zeroes all
	/// three slots.
	/// </summary>
	internal static unsafe void bgv(std.ev *c)
	{
		uint d = (uint) *((int *) c + 1);
		if (d != (uint) 0u)
		{
			delete((void*) d);
		}
		*((int *) c + 1) = 0; // FOSInstrumentCode*
		*((int *) c + 2) = 0; // FOSInstrumentCode*
		*((int *) c + 3) = 0; // FOSInstrumentCode*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.kz *bgw(std.kz *c, std.io *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.io *bgx(std.io *c, std.io *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a FOSInstrumentCode block; the count is ignored.
	/// </summary>
	internal static unsafe void bgy(std.io *c, FeedOS.FOSInstrumentCode *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for uint elements at 4 bytes each. It uses the same 1073741823 limit as
	/// FOSInstrumentCode and calls bmg above it; capacity 8 ends at first + 32.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bgz(std.ew *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (1073741823u < _Capacity)
		{
			bmg();
		}
		uint *d = bmh((std.iq *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* uint* */
		*((int *) c + 2) = (int) ((int) d); /* uint* */
		*((int *) c + 3) = (int) ((int) _Capacity * 4 + (nint) d); /* uint* */
		return true;
	}

	/// <summary>
	/// The body is empty; uint ranges need no teardown.
	/// </summary>
	internal static unsafe void bha(std.ew *c, uint *_First, uint *_Last)
	{
	}

	/// <summary>
	/// Deletes the uint block when the first slot is non-null, then zeroes the slots.
	/// </summary>
	internal static unsafe void bhb(std.ew *c)
	{
		uint d = (uint) *((int *) c + 1);
		if (d != (uint) 0u)
		{
			delete((void*) d);
		}
		*((int *) c + 1) = 0; // uint*
		*((int *) c + 2) = 0; // uint*
		*((int *) c + 3) = 0; // uint*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.la *bhc(std.la *c, std.iq *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.iq *bhd(std.iq *c, std.iq *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a uint block; the count is ignored.
	/// </summary>
	internal static unsafe void bhe(std.iq *c, uint *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for MarketAccessFeature at 56 bytes each. Above 76695844 elements bmj is called,
	/// since 76695844 * 56 = 4294967264. Capacity 4 puts the end slot at first + 224.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bhf(std.ex *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (76695844u < _Capacity)
		{
			bmj();
		}
		FeedOS.Types.MarketAccessFeature *d = bmk((std.iw *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* MarketAccessFeature* */
		*((int *) c + 2) = (int) ((int) d); /* MarketAccessFeature* */
		*((int *) c + 3) = (int) ((int) _Capacity * 56 + (nint) d); /* MarketAccessFeature* */
		return true;
	}

	/// <summary>
	/// Calls bed on each 56-byte MarketAccessFeature from _First up to _Last; an empty range skips
	/// the loop, and the distance must be a multiple of 56 for the loop to stop.
	/// </summary>
	internal static unsafe void bhg(std.ex *c, FeedOS.Types.MarketAccessFeature *_First, FeedOS.Types.MarketAccessFeature *_Last)
	{
		FeedOS.Types.MarketAccessFeature *d = _First;
		if ((int) _First != (int) _Last)
		{
			do
			{
				bed(d);
				d = (FeedOS.Types.MarketAccessFeature *) ((int) d + 56);
			} while ((int) d != (int) _Last);
		}
	}

	/// <summary>
	/// Runs the same bed pass over the used range from slots 1 and 2, then deletes the block and
	/// zeroes the slots.
	/// </summary>
	internal static unsafe void bhh(std.ex *c)
	{
		FeedOS.Types.MarketAccessFeature *d, m;
		uint n = (uint) *((int *) c + 1);
		if (n != (uint) 0u)
		{
			m = (FeedOS.Types.MarketAccessFeature *) (*((int *) c + 2));
			d = (FeedOS.Types.MarketAccessFeature *) n;
			if ((int) d != (int) m)
			{
				do
				{
					bed(d);
					d = (FeedOS.Types.MarketAccessFeature *) ((int) d + 56);
				} while ((int) d != (int) m);
			}
			delete((void*) (*((int *) c + 1)));
		}
		*((int *) c + 1) = 0; // MarketAccessFeature*
		*((int *) c + 2) = 0; // MarketAccessFeature*
		*((int *) c + 3) = 0; // MarketAccessFeature*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.lb *bhi(std.lb *c, std.iw *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.iw *bhj(std.iw *c, std.iw *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a MarketAccessFeature block; the count is ignored.
	/// </summary>
	internal static unsafe void bhk(std.iw *c, FeedOS.Types.MarketAccessFeature *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for MarketAccessPermissions at 80 bytes each. Above 53687091 elements bmm is called,
	/// since 53687091 * 80 = 4294967280. Capacity 2 puts the end slot at first + 160.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bhl(std.ey *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (53687091u < _Capacity)
		{
			bmm();
		}
		FeedOS.Types.MarketAccessPermissions *d = bmn((std.iy *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* MarketAccessPermissions* */
		*((int *) c + 2) = (int) ((int) d); /* MarketAccessPermissions* */
		*((int *) c + 3) = (int) ((int) _Capacity * 80 + (nint) d); /* MarketAccessPermissions* */
		return true;
	}

	/// <summary>
	/// Hands the MarketAccessPermissions range to boz, with the container as the allocator.
	/// </summary>
	internal static unsafe void bhm(std.ey *c, FeedOS.Types.MarketAccessPermissions *_First, FeedOS.Types.MarketAccessPermissions *_Last)
	{
		std._Nonscalar_ptr_iterator_tag d, m;
		d = m;
		boz(_First, _Last, (std.iy *) ((int) c), d);
	}

	/// <summary>
	/// Tears down the used range through boz before deleting the block, then zeroes the three slots
	/// in every case.
	/// </summary>
	internal static unsafe void bhn(std.ey *c)
	{
		uint d = (uint) *((int *) c + 1);
		if (d != (uint) 0u)
		{
			std._Nonscalar_ptr_iterator_tag m, n;
			m = n;
			boz((FeedOS.Types.MarketAccessPermissions *) d, (FeedOS.Types.MarketAccessPermissions *) (*((int *) c + 2)), (std.iy *) ((int) c), m);
			delete((void*) (*((int *) c + 1)));
		}
		*((int *) c + 1) = 0; // MarketAccessPermissions*
		*((int *) c + 2) = 0; // MarketAccessPermissions*
		*((int *) c + 3) = 0; // MarketAccessPermissions*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.lc *bho(std.lc *c, std.iy *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.iy *bhp(std.iy *c, std.iy *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a MarketAccessPermissions block; the count is ignored.
	/// </summary>
	internal static unsafe void bhq(std.iy *c, FeedOS.Types.MarketAccessPermissions *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for MarketSheetEntryAndContext at 64 bytes each. It uses the same 67108863 limit as
	/// MarketBranchContent and calls bmp above it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bhr(std.ez *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (67108863u < _Capacity)
		{
			bmp();
		}
		FeedOS.Types.MarketSheetEntryAndContext *d = bmq((std.ja *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* MarketSheetEntryAndContext* */
		*((int *) c + 2) = (int) ((int) d); /* MarketSheetEntryAndContext* */
		*((int *) c + 3) = (int) ((int) _Capacity * 64 + (nint) d); /* MarketSheetEntryAndContext* */
		return true;
	}

	/// <summary>
	/// Hands the MarketSheetEntryAndContext range to bpa, with the container as the allocator.
	/// </summary>
	internal static unsafe void bhs(std.ez *c, FeedOS.Types.MarketSheetEntryAndContext *_First, FeedOS.Types.MarketSheetEntryAndContext *_Last)
	{
		std._Nonscalar_ptr_iterator_tag d, m;
		d = m;
		bpa(_First, _Last, (std.ja *) ((int) c), d);
	}

	/// <summary>
	/// Tears down the used range through bpa, deletes the block, then zeroes the slots.
	/// </summary>
	internal static unsafe void bht(std.ez *c)
	{
		uint d = (uint) *((int *) c + 1);
		if (d != (uint) 0u)
		{
			std._Nonscalar_ptr_iterator_tag m, n;
			m = n;
			bpa((FeedOS.Types.MarketSheetEntryAndContext *) d, (FeedOS.Types.MarketSheetEntryAndContext *) (*((int *) c + 2)), (std.ja *) ((int) c), m);
			delete((void*) (*((int *) c + 1)));
		}
		*((int *) c + 1) = 0; // MarketSheetEntryAndContext*
		*((int *) c + 2) = 0; // MarketSheetEntryAndContext*
		*((int *) c + 3) = 0; // MarketSheetEntryAndContext*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.ld *bhu(std.ld *c, std.ja *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.ja *bhv(std.ja *c, std.ja *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a MarketSheetEntryAndContext block; the count is ignored.
	/// </summary>
	internal static unsafe void bhw(std.ja *c, FeedOS.Types.MarketSheetEntryAndContext *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for FOSMarketId at 2 bytes each. Above 2147483647 elements bms is called, since
	/// 2147483647 * 2 = 4294967294. Capacity 7 puts the end slot at first + 14.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bhx(std.fa *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (2147483647u < _Capacity)
		{
			bms();
		}
		FeedOS.FOSMarketId *d = bmt((std.jc *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* FOSMarketId* */
		*((int *) c + 2) = (int) ((int) d); /* FOSMarketId* */
		*((int *) c + 3) = (int) ((int) _Capacity * 2 + (nint) d); /* FOSMarketId* */
		return true;
	}

	/// <summary>
	/// The body is empty; FOSMarketId ranges get no teardown.
	/// </summary>
	internal static unsafe void bhy(std.fa *c, FeedOS.FOSMarketId *_First, FeedOS.FOSMarketId *_Last)
	{
	}

	/// <summary>
	/// Deletes the block when the first slot is non-null, then zeroes the slots.
	/// </summary>
	internal static unsafe void bhz(std.fa *c)
	{
		uint d = (uint) *((int *) c + 1);
		if (d != (uint) 0u)
		{
			delete((void*) d);
		}
		*((int *) c + 1) = 0; // FOSMarketId*
		*((int *) c + 2) = 0; // FOSMarketId*
		*((int *) c + 3) = 0; // FOSMarketId*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.le *bia(std.le *c, std.jc *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.jc *bib(std.jc *c, std.jc *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a FOSMarketId block; the count is ignored.
	/// </summary>
	internal static unsafe void bic(std.jc *c, FeedOS.FOSMarketId *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for 2-byte wide characters. It uses the same 2147483647 limit as FOSMarketId and
	/// calls bmv above it; capacity 16 ends at first + 32.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bid(std.fb *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (2147483647u < _Capacity)
		{
			bmv();
		}
		ushort *d = bmw((std.je *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* wchar_t* */
		*((int *) c + 2) = (int) ((int) d); /* wchar_t* */
		*((int *) c + 3) = (int) ((int) _Capacity * 2 + (nint) d); /* wchar_t* */
		return true;
	}

	/// <summary>
	/// The body is empty; character ranges get no teardown.
	/// </summary>
	internal static unsafe void bie(std.fb *c, ushort *_First, ushort *_Last)
	{
	}

	/// <summary>
	/// Deletes the character block when the first slot is non-null, then zeroes the slots.
	/// </summary>
	internal static unsafe void bif(std.fb *c)
	{
		uint d = (uint) *((int *) c + 1);
		if (d != (uint) 0u)
		{
			delete((void*) d);
		}
		*((int *) c + 1) = 0; // wchar_t*
		*((int *) c + 2) = 0; // wchar_t*
		*((int *) c + 3) = 0; // wchar_t*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.lf *big(std.lf *c, std.je *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.je *bih(std.je *c, std.je *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a character block; the count is ignored.
	/// </summary>
	internal static unsafe void bii(std.je *c, ushort *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for FeedServiceStatus at 36 bytes each. Above 119304647 elements bmy is called,
	/// since 119304647 * 36 = 4294967292. Capacity 3 puts the end slot at first + 108.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bij(std.fc *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (119304647u < _Capacity)
		{
			bmy();
		}
		FeedOS.Types.FeedServiceStatus *d = bmz((std.jg *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* FeedServiceStatus* */
		*((int *) c + 2) = (int) ((int) d); /* FeedServiceStatus* */
		*((int *) c + 3) = (int) ((int) _Capacity * 36 + (nint) d); /* FeedServiceStatus* */
		return true;
	}

	/// <summary>
	/// Calls ckh, the routine used for the 28-byte pairs, on each element reinterpreted as std.bm*,
	/// while stepping 36 bytes at a time. The distance from _First to _Last must be a multiple of
	/// 36 for the loop to stop.
	/// </summary>
	internal static unsafe void bik(std.fc *c, FeedOS.Types.FeedServiceStatus *_First, FeedOS.Types.FeedServiceStatus *_Last)
	{
		FeedOS.Types.FeedServiceStatus *d = _First;
		if ((int) _First != (int) _Last)
		{
			do
			{
				ckh((std.bm *) ((int) d));
				d = (FeedOS.Types.FeedServiceStatus *) ((int) d + 36);
			} while ((int) d != (int) _Last);
		}
	}

	/// <summary>
	/// Runs the 36-byte ckh pass over the used range, then deletes the block and zeroes the slots.
	/// </summary>
	internal static unsafe void bil(std.fc *c)
	{
		FeedOS.Types.FeedServiceStatus *d, m, n;
		uint p = (uint) *((int *) c + 1);
		if (p != (uint) 0u)
		{
			n = (FeedOS.Types.FeedServiceStatus *) (*((int *) c + 2));
			m = (FeedOS.Types.FeedServiceStatus *) p;
			d = m;
			if ((int) m != (int) n)
			{
				do
				{
					ckh((std.bm *) ((int) d));
					d = (FeedOS.Types.FeedServiceStatus *) ((int) d + 36);
				} while ((int) d != (int) n);
			}
			delete((void*) (*((int *) c + 1)));
		}
		*((int *) c + 1) = 0; // FeedServiceStatus*
		*((int *) c + 2) = 0; // FeedServiceStatus*
		*((int *) c + 3) = 0; // FeedServiceStatus*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.lg *bim(std.lg *c, std.jg *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.jg *bin(std.jg *c, std.jg *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a FeedServiceStatus block; the count is ignored.
	/// </summary>
	internal static unsafe void bio(std.jg *c, FeedOS.Types.FeedServiceStatus *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Reserve for FeedHandlerDataRate at 40 bytes each. Above 107374182 elements bnb is called,
	/// since 107374182 * 40 = 4294967280. Capacity 3 puts the end slot at first + 120.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bip(std.fd *c, uint _Capacity)
	{
		*((int *) c + 1) = 0;
		*((int *) c + 2) = 0;
		*((int *) c + 3) = 0;
		if (_Capacity == (uint) 0u)
		{
			return false;
		}
		if (107374182u < _Capacity)
		{
			bnb();
		}
		FeedOS.Types.FeedHandlerDataRate *d = bnc((std.ji *) ((int) c), _Capacity);
		*((int *) c + 1) = (int) ((int) d); /* FeedHandlerDataRate* */
		*((int *) c + 2) = (int) ((int) d); /* FeedHandlerDataRate* */
		*((int *) c + 3) = (int) ((int) _Capacity * 40 + (nint) d); /* FeedHandlerDataRate* */
		return true;
	}

	/// <summary>
	/// Calls ckh on each element reinterpreted as std.bm*, stepping 40 bytes until _Last is
	/// reached.
	/// </summary>
	internal static unsafe void biq(std.fd *c, FeedOS.Types.FeedHandlerDataRate *_First, FeedOS.Types.FeedHandlerDataRate *_Last)
	{
		FeedOS.Types.FeedHandlerDataRate *d = _First;
		if ((int) _First != (int) _Last)
		{
			do
			{
				ckh((std.bm *) ((int) d));
				d = (FeedOS.Types.FeedHandlerDataRate *) ((int) d + 40);
			} while ((int) d != (int) _Last);
		}
	}

	/// <summary>
	/// Runs the 40-byte ckh pass over the used range, then deletes the block and zeroes the slots.
	/// </summary>
	internal static unsafe void bir(std.fd *c)
	{
		FeedOS.Types.FeedHandlerDataRate *d, m, n;
		uint p = (uint) *((int *) c + 1);
		if (p != (uint) 0u)
		{
			n = (FeedOS.Types.FeedHandlerDataRate *) (*((int *) c + 2));
			m = (FeedOS.Types.FeedHandlerDataRate *) p;
			d = m;
			if ((int) m != (int) n)
			{
				do
				{
					ckh((std.bm *) ((int) d));
					d = (FeedOS.Types.FeedHandlerDataRate *) ((int) d + 40);
				} while ((int) d != (int) n);
			}
			delete((void*) (*((int *) c + 1)));
		}
		*((int *) c + 1) = 0; // FeedHandlerDataRate*
		*((int *) c + 2) = 0; // FeedHandlerDataRate*
		*((int *) c + 3) = 0; // FeedHandlerDataRate*
	}

	/// <summary>
	/// Returns c unchanged; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.lh *bis(std.lh *c, std.ji *_Al)
	{
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.ji *bit(std.ji *c, std.ji *d)
	{
		return c;
	}

	/// <summary>
	/// Deletes a FeedHandlerDataRate block; the count is ignored.
	/// </summary>
	internal static unsafe void biu(std.ji *c, FeedOS.Types.FeedHandlerDataRate *_Ptr, uint __unnamed001)
	{
		delete((void*) _Ptr);
	}

	/// <summary>
	/// Builds a checked iterator in c, with slot 0 holding the owning container and slot 1 the
	/// element pointer. Slot 0 is cleared first. _invalid_parameter_noinfo is called when the
	/// container is null or _Ptr lies outside the container's first and last slots. Last itself
	/// passes, so an end position is valid: with first 0x1000 and last 0x1010, 0x1010 passes and
	/// 0x1014 fails.
	/// </summary>
	internal static unsafe std.cg *biv(std.cg *c, FeedOS.PolymorphicInstrumentCode *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		// The bounds are compared as unsigned values, so addresses at or above 0x80000000 still
		// order correctly.
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Compares two iterators by element pointer. c must be bound to a container and _Right must
	/// name the same one, otherwise _invalid_parameter_noinfo is called. The result is true only
	/// when both slot-1 pointers match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool biw(std.cg *c, std.cg *_Right)
	{
		uint d = (uint) (*((int *) c));
		if (d == (uint) 0u || (int) d != (*((int *) _Right)))
		{
			_invalid_parameter_noinfo();
		}
		return (byte) ((((*((int *) c + 1)) == (*((int *) _Right + 1))) ? 1 : 0)) != 0;
	}

	/// <summary>
	/// Same bounds-checked construction for FOSInstrumentCode elements.
	/// </summary>
	internal static unsafe std.co *bix(std.co *c, FeedOS.FOSInstrumentCode *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Same bounds-checked construction for MarketBranch and MarketBranchContent pairs.
	/// </summary>
	internal static unsafe std.cm *biy(std.cm *c, std.bm *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Same-container check, then pointer equality, for pair iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool biz(std.cm *c, std.cm *_Right)
	{
		uint d = (uint) (*((int *) c));
		if (d == (uint) 0u || (int) d != (*((int *) _Right)))
		{
			_invalid_parameter_noinfo();
		}
		return (byte) ((((*((int *) c + 1)) == (*((int *) _Right + 1))) ? 1 : 0)) != 0;
	}

	/// <summary>
	/// Same bounds-checked construction for FOSMarketId elements.
	/// </summary>
	internal static unsafe std.cy *bja(std.cy *c, FeedOS.FOSMarketId *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Same bounds-checked construction for wide-character elements.
	/// </summary>
	internal static unsafe std.da *bjb(std.da *c, ushort *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Same-container check, then pointer equality, for wide-character iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bjc(std.da *c, std.da *_Right)
	{
		uint d = (uint) (*((int *) c));
		if (d == (uint) 0u || (int) d != (*((int *) _Right)))
		{
			_invalid_parameter_noinfo();
		}
		return (byte) ((((*((int *) c + 1)) == (*((int *) _Right + 1))) ? 1 : 0)) != 0;
	}

	/// <summary>
	/// Same bounds-checked construction for TagNumAndValue elements.
	/// </summary>
	internal static unsafe std.bx *bjd(std.bx *c, FeedOS.Types.TagNumAndValue *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Same-container check, then pointer equality, for TagNumAndValue iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bje(std.bx *c, std.bx *_Right)
	{
		uint d = (uint) (*((int *) c));
		if (d == (uint) 0u || (int) d != (*((int *) _Right)))
		{
			_invalid_parameter_noinfo();
		}
		return (byte) ((((*((int *) c + 1)) == (*((int *) _Right + 1))) ? 1 : 0)) != 0;
	}

	/// <summary>
	/// Same bounds-checked construction for uint elements.
	/// </summary>
	internal static unsafe std.cq *bjf(std.cq *c, uint *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Same bounds-checked construction for OrderBookEntryExt elements.
	/// </summary>
	internal static unsafe std.gt *bjg(std.gt *c, FeedOS.Types.OrderBookEntryExt *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Same-container check, then pointer equality, for OrderBookEntryExt iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bjh(std.gt *c, std.gt *_Right)
	{
		uint d = (uint) (*((int *) c));
		if (d == (uint) 0u || (int) d != (*((int *) _Right)))
		{
			_invalid_parameter_noinfo();
		}
		return (byte) ((((*((int *) c + 1)) == (*((int *) _Right + 1))) ? 1 : 0)) != 0;
	}

	/// <summary>
	/// Same bounds-checked construction for OrderBookEntry elements.
	/// </summary>
	internal static unsafe std.ca *bji(std.ca *c, FeedOS.Types.OrderBookEntry *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Same-container check, then pointer equality, for OrderBookEntry iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bjj(std.ca *c, std.ca *_Right)
	{
		uint d = (uint) (*((int *) c));
		if (d == (uint) 0u || (int) d != (*((int *) _Right)))
		{
			_invalid_parameter_noinfo();
		}
		return (byte) ((((*((int *) c + 1)) == (*((int *) _Right + 1))) ? 1 : 0)) != 0;
	}

	/// <summary>
	/// Same bounds-checked construction for TradingSessionCharacteristics elements.
	/// </summary>
	internal static unsafe std.cc *bjk(std.cc *c, FeedOS.Types.TradingSessionCharacteristics *_Ptr, std._Container_base *_Pvector)
	{
		*((int *) c) = 0;
		if ((int) _Pvector == 0 || (uint) (*((int *) _Pvector + 1)) > (uint) ((int) _Ptr) || !((uint) ((int) _Ptr) <= (uint) (*((int *) _Pvector + 2))))
		{
			_invalid_parameter_noinfo();
		}
		*((int *) c) = (int) ((int) _Pvector);
		*((int *) c + 1) = (int) ((int) _Ptr);
		return c;
	}

	/// <summary>
	/// Returns c unchanged and does not read d.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName()]
	internal static unsafe std.jk *bjl(std.jk *c, std.jk *d)
	{
		return c;
	}
}
