-- The stocks database: the listed stocks, the orders placed against them, and the stored
-- routines that the components call. Loading it again starts the data afresh.

CREATE OR REPLACE TABLE Stocks (
	Ticker varchar(12) NOT NULL PRIMARY KEY,
	Company varchar(60) NOT NULL,
	Price decimal(10,2) NOT NULL,
	PERatio decimal(8,2),
	EPS decimal(8,2),
	DividendYield decimal(6,2),
	High52 decimal(10,2),
	Low52 decimal(10,2)
);

CREATE OR REPLACE TABLE Transactions (
	TxID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	AccountID int NOT NULL,
	Ticker varchar(12) NOT NULL,
	Shares int NOT NULL,
	Price decimal(10,2) NOT NULL,
	TxTypeID int NOT NULL,
	TxDate datetime NOT NULL
);

INSERT INTO Stocks VALUES
	('MSFT', 'Microsoft Corporation', 27.50, 38.20, 0.72, 0.00, 59.56, 20.75),
	('MSCI', 'Morgan Stanley Capital International', 41.10, 22.40, 1.83, 1.10, 45.00, 30.25),
	('ORCL', 'Oracle Corporation', 15.25, 29.30, 0.52, 0.00, 46.47, 12.10),
	('INTC', 'Intel Corporation', 30.05, 25.10, 1.20, 0.27, 75.81, 22.50),
	('IBM', 'International Business Machines', 105.90, 24.60, 4.31, 0.55, 134.94, 80.06);

DELIMITER //

-- 1 when the ticker is listed, else 0.
CREATE OR REPLACE FUNCTION Ticker_VerifySymbol(Ticker varchar(12)) RETURNS int READS SQL DATA
BEGIN
	RETURN (SELECT COUNT(*) FROM Stocks s WHERE s.Ticker = Ticker);
END//

-- NULL for a ticker that is not listed.
CREATE OR REPLACE FUNCTION Ticker_GetPrice(Ticker varchar(12)) RETURNS decimal(10,2) READS SQL DATA
BEGIN
	RETURN (SELECT s.Price FROM Stocks s WHERE s.Ticker = Ticker);
END//

CREATE OR REPLACE PROCEDURE Ticker_ListByTicker(Ticker varchar(12))
BEGIN
	SELECT s.Ticker, s.Company, s.Price FROM Stocks s WHERE s.Ticker LIKE CONCAT(Ticker, '%') ORDER BY s.Ticker;
END//

CREATE OR REPLACE PROCEDURE Ticker_ListByCompany(Company varchar(60))
BEGIN
	SELECT s.Ticker, s.Company, s.Price FROM Stocks s WHERE s.Company LIKE CONCAT(Company, '%') ORDER BY s.Company;
END//

CREATE OR REPLACE PROCEDURE Ticker_Fundamentals(Ticker varchar(12))
BEGIN
	SELECT s.* FROM Stocks s WHERE s.Ticker = Ticker;
END//

-- Places an order of the given type at the stock's current price; an unlisted ticker leaves
-- the price NULL, which the table refuses. Returns the new TxID.
CREATE OR REPLACE FUNCTION Tx_AddOrder(AccountID int, Ticker varchar(12), Shares int, TxTypeID int) RETURNS int MODIFIES SQL DATA
BEGIN
	INSERT INTO Transactions (AccountID, Ticker, Shares, Price, TxTypeID, TxDate)
		VALUES (AccountID, Ticker, Shares, (SELECT s.Price FROM Stocks s WHERE s.Ticker = Ticker), TxTypeID, NOW());
	RETURN LAST_INSERT_ID();
END//

-- Pending_Buy (1).
CREATE OR REPLACE FUNCTION Tx_AddBuyOrder(AccountID int, Ticker varchar(12), Shares int) RETURNS int MODIFIES SQL DATA
	RETURN Tx_AddOrder(AccountID, Ticker, Shares, 1)//

-- Pending_Sell (2).
CREATE OR REPLACE FUNCTION Tx_AddSellOrder(AccountID int, Ticker varchar(12), Shares int) RETURNS int MODIFIES SQL DATA
	RETURN Tx_AddOrder(AccountID, Ticker, Shares, 2)//

CREATE OR REPLACE PROCEDURE Tx_GetByID(TxID int)
BEGIN
	SELECT t.* FROM Transactions t WHERE t.TxID = TxID;
END//

CREATE OR REPLACE PROCEDURE Tx_SetTxType(TxID int, TxTypeID int)
BEGIN
	UPDATE Transactions t SET t.TxTypeID = TxTypeID WHERE t.TxID = TxID;
END//

DELIMITER ;
