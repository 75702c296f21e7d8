-- Stands in for the trading back end's database: tables and views named and columned like the
-- client's models (Torvavan), with seed data. Loading it again resets everything.
SET NAMES utf8mb4;
DROP VIEW IF EXISTS view_orderlist, view_capital_flow, view_mycustomer, view_artical;
DROP TABLE IF EXISTS binary_orders, capital_flow, risk_group_inc, symbols, capitalaccount, accounts, artical, user_type, `user`;

CREATE TABLE user_type (`Key` INT PRIMARY KEY, `Value` VARCHAR(50) NOT NULL);

-- password holds SHA2(password, 256); the client sends the password as typed.
CREATE TABLE `user` (
  userID INT AUTO_INCREMENT PRIMARY KEY, loginName VARCHAR(50) NOT NULL UNIQUE,
  certificates_type INT NOT NULL DEFAULT 0, userIDcard VARCHAR(30) NOT NULL DEFAULT '',
  password VARCHAR(64) NOT NULL, memberID INT NOT NULL DEFAULT 0, riskGroupID INT NOT NULL DEFAULT 0,
  singleThrowID INT NOT NULL DEFAULT 0, name VARCHAR(50) NOT NULL DEFAULT '', companyName VARCHAR(100) NOT NULL DEFAULT '',
  userType INT NOT NULL DEFAULT 1, email VARCHAR(100) NOT NULL DEFAULT '', phone VARCHAR(20) NOT NULL DEFAULT '',
  status INT NOT NULL DEFAULT 1, enable INT NOT NULL DEFAULT 1, permissionID INT NOT NULL DEFAULT 0,
  directAgentID INT NOT NULL DEFAULT 0, allAgentsID VARCHAR(200) NOT NULL DEFAULT '', reservedSignature VARCHAR(100) NOT NULL DEFAULT '',
  agentCode VARCHAR(20) NOT NULL DEFAULT '', isAgentCode INT NOT NULL DEFAULT 0,
  lastModifyTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, lastModifyby VARCHAR(50) NOT NULL DEFAULT '',
  mobile VARCHAR(20) NOT NULL DEFAULT '', description VARCHAR(200) NOT NULL DEFAULT '', address VARCHAR(200) NOT NULL DEFAULT '',
  regTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, activeDatetime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  nationality VARCHAR(50) NOT NULL DEFAULT '', province VARCHAR(50) NOT NULL DEFAULT '', source INT NOT NULL DEFAULT 0,
  sex VARCHAR(4) NOT NULL DEFAULT '', ip VARCHAR(50) NOT NULL DEFAULT '', city VARCHAR(50) NOT NULL DEFAULT '',
  type INT NOT NULL DEFAULT 1, agentsID VARCHAR(200) NOT NULL DEFAULT '');

-- password: the fund password, SHA2 like the login one.
CREATE TABLE accounts (
  accountID INT AUTO_INCREMENT PRIMARY KEY, accountNumber VARCHAR(30) NOT NULL, userID INT NOT NULL,
  groupID INT NOT NULL DEFAULT 0, type TINYINT(1) NOT NULL DEFAULT 1, balance DECIMAL(18,2) NOT NULL DEFAULT 0,
  enable TINYINT(1) NOT NULL DEFAULT 1, rebateRate DECIMAL(10,4) NOT NULL DEFAULT 0, preBalance DECIMAL(18,2) NOT NULL DEFAULT 0,
  lastModityTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, currency VARCHAR(10) NOT NULL DEFAULT 'CNY',
  singleThrowID BIGINT NOT NULL DEFAULT 0, freezeRebate DECIMAL(18,2) NOT NULL DEFAULT 0,
  commissionRate DECIMAL(10,4) NOT NULL DEFAULT 0, password VARCHAR(64) NOT NULL DEFAULT '');

CREATE TABLE capitalaccount (
  id INT AUTO_INCREMENT PRIMARY KEY, status TINYINT NOT NULL DEFAULT 1, signBank VARCHAR(50) NOT NULL DEFAULT '',
  bankName VARCHAR(50) NOT NULL DEFAULT '', bankNumber VARCHAR(30) NOT NULL DEFAULT '', bankPhone VARCHAR(20) NOT NULL DEFAULT '',
  bankCard VARCHAR(30) NOT NULL DEFAULT '', type TINYINT NOT NULL DEFAULT 0, userID INT NOT NULL,
  accountNumber VARCHAR(30) NOT NULL DEFAULT '', tradeMarket VARCHAR(50) NOT NULL DEFAULT '',
  signTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, bankOfName VARCHAR(50) NOT NULL DEFAULT '',
  bankBranch VARCHAR(100) NOT NULL DEFAULT '', bankCity VARCHAR(50) NOT NULL DEFAULT '', bankProvince VARCHAR(50) NOT NULL DEFAULT '');

-- enable: 0 tradeable, 1 not (as the client's order check reads it). currentPrice: the reference
-- price of the generated series; answers carry the live price. stepValue: the price tick.
CREATE TABLE symbols (
  symbolID INT PRIMARY KEY, symbolName VARCHAR(20) NOT NULL UNIQUE, cnName VARCHAR(50) NOT NULL,
  disTime VARCHAR(50) NOT NULL DEFAULT '', enable INT NOT NULL DEFAULT 0, isDisplay TINYINT(1) NOT NULL DEFAULT 1,
  investBase INT NOT NULL DEFAULT 10, currentPrice FLOAT NOT NULL, curretTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  isTomorrow TINYINT(1) NOT NULL DEFAULT 0, stepValue DECIMAL(12,5) NOT NULL, listorder INT NOT NULL DEFAULT 0);

-- type: the user type the row is for; payout: the share of the amount paid on a win.
CREATE TABLE risk_group_inc (
  riskGroupIncID INT AUTO_INCREMENT PRIMARY KEY, type TINYINT NOT NULL, symbolID INT NOT NULL,
  optionType VARCHAR(10) NOT NULL, disTime VARCHAR(20) NOT NULL, payout FLOAT NOT NULL, minPos FLOAT NOT NULL,
  maxPos FLOAT NOT NULL, posTotal FLOAT NOT NULL DEFAULT 100000, maxTrades INT NOT NULL DEFAULT 100,
  tradeType TINYINT NOT NULL DEFAULT 0, offerType TINYINT NOT NULL DEFAULT 0, offerUnit TINYINT NOT NULL DEFAULT 0,
  stepValue INT NOT NULL DEFAULT 10, payoutIDs VARCHAR(50) NOT NULL DEFAULT '');

-- Model binary_orders plus symbolID and optionType (the cycle). position: call/put;
-- status: open/won/lost/tie; currentTime: when the cycle ends; payout: as in risk_group_inc.
CREATE TABLE binary_orders (
  binaryOrderID INT AUTO_INCREMENT PRIMARY KEY, optionID INT NOT NULL DEFAULT 0, accountID INT NOT NULL,
  matchID VARCHAR(50) NOT NULL DEFAULT '', openTime DATETIME NOT NULL, originalRate DECIMAL(18,5) NOT NULL,
  currentRate DECIMAL(18,5) NOT NULL, position VARCHAR(8) NOT NULL, amount DECIMAL(18,2) NOT NULL,
  status VARCHAR(8) NOT NULL, currentTime DATETIME NOT NULL, payout DECIMAL(10,4) NOT NULL, userID INT NOT NULL,
  profit DECIMAL(18,2) NOT NULL DEFAULT 0, speUserID INT NOT NULL DEFAULT 0, comUserID INT NOT NULL DEFAULT 0,
  agentMemberUserId INT NOT NULL DEFAULT 0, takeOut DECIMAL(18,2) NOT NULL DEFAULT 0,
  commissionCharge DECIMAL(18,2) NOT NULL DEFAULT 0, orgAgentCharge DECIMAL(18,2) NOT NULL DEFAULT 0,
  agentCharge DECIMAL(18,2) NOT NULL DEFAULT 0, mAgentCharge DECIMAL(18,2) NOT NULL DEFAULT 0,
  symbolID INT NOT NULL, optionType VARCHAR(10) NOT NULL);

-- type as listed in view_capital_flow: 0 deposit, 3 bet, 4 win, 5 rebate, 7 withdrawal, 19 refund.
CREATE TABLE capital_flow (
  id BIGINT AUTO_INCREMENT PRIMARY KEY, userID INT NOT NULL, fromUserID INT NOT NULL DEFAULT 0,
  adminID INT NOT NULL DEFAULT 0, preBalance DECIMAL(18,2) NOT NULL, amount DECIMAL(18,2) NOT NULL,
  externalID VARCHAR(50) NOT NULL DEFAULT '', type TINYINT NOT NULL, status TINYINT NOT NULL DEFAULT 1, changeTime INT NOT NULL);

-- receiverType: 0 every user, 1 the user in receiver.
CREATE TABLE artical (
  articalID INT AUTO_INCREMENT PRIMARY KEY, title VARCHAR(100) NOT NULL, content TEXT NOT NULL,
  authorID INT NOT NULL DEFAULT 0, authorName VARCHAR(50) NOT NULL DEFAULT '', receiverType INT NOT NULL DEFAULT 0,
  receiver INT NOT NULL DEFAULT 0, startTime DATETIME NOT NULL, endTime DATETIME NOT NULL, creatTime DATETIME NOT NULL);

-- symbolName carries the display name, which the client matches against its quote rows; name the code.
CREATE VIEW view_orderlist AS
SELECT o.binaryOrderID, s.cnName AS symbolName, o.optionType AS type, o.amount, o.payout, o.position,
  o.currentRate, o.originalRate, o.openTime, o.currentTime, NOW() AS time, o.profit, o.userID, o.status,
  CAST(o.amount * o.payout AS DECIMAL(18,2)) AS potentialGains, o.symbolID, u.directAgentID, s.symbolName AS name
FROM binary_orders o JOIN symbols s ON s.symbolID = o.symbolID JOIN `user` u ON u.userID = o.userID;

CREATE VIEW view_capital_flow AS
SELECT f.id, f.userID, f.externalID, a.accountNumber, f.preBalance, f.amount, f.preBalance + f.amount AS money,
  f.changeTime, u.directAgentID, u.name, CAST(f.type AS CHAR) AS type
FROM capital_flow f JOIN `user` u ON u.userID = f.userID LEFT JOIN accounts a ON a.userID = f.userID;

CREATE VIEW view_mycustomer AS
SELECT u.userID AS userid, u.loginName, u.mobile, CAST(u.userType AS CHAR) AS userType, u.regTime,
  (SELECT SUM(amount) FROM capital_flow WHERE userID = u.userID AND type = 0) AS inmoney,
  (SELECT -SUM(amount) FROM capital_flow WHERE userID = u.userID AND type = 7) AS outmoney,
  (SELECT SUM(balance) FROM accounts WHERE userID = u.userID) AS money,
  (SELECT SUM(amount) FROM capital_flow WHERE userID = u.userID AND type = 5) AS commission,
  CAST(0 AS DECIMAL(18,2)) AS subsidy,
  (SELECT COUNT(*) FROM binary_orders WHERE userID = u.userID) AS num,
  (SELECT SUM(profit) FROM binary_orders WHERE userID = u.userID) AS profit, u.directAgentID
FROM `user` u;

CREATE VIEW view_artical AS
SELECT a.articalID, u.userID, a.title, a.content, a.authorID, a.authorName, a.receiverType, a.receiver,
  a.startTime, a.endTime, a.creatTime
FROM artical a JOIN `user` u ON a.receiverType = 0 OR (a.receiverType = 1 AND a.receiver = u.userID);

-- Seed data. User 1 (agent) is the direct agent of user 2 (customer); passwords in stubs/README.md.
INSERT INTO user_type VALUES (1, '普通用户'), (2, '代理商');
INSERT INTO `user` (userID, loginName, password, name, userType, phone, mobile, directAgentID, allAgentsID, agentCode, isAgentCode, type, regTime) VALUES
  (1, '13800000001', SHA2('agent001', 256), '代理一号', 2, '13800000001', '13800000001', 0, '', 'A0001', 1, 2, NOW() - INTERVAL 60 DAY),
  (2, '13800000002', SHA2('trade002', 256), '客户二号', 1, '13800000002', '13800000002', 1, '1', '', 0, 1, NOW() - INTERVAL 30 DAY);
INSERT INTO accounts (accountID, accountNumber, userID, balance, preBalance, password) VALUES
  (1, '800000001', 1, 50400.00, 49500.00, SHA2('agent001', 256)),
  (2, '800000002', 2, 1880.00, 1780.00, SHA2('trade002', 256));
INSERT INTO capitalaccount (userID, signBank, bankName, bankNumber, bankPhone, bankCard, accountNumber, bankOfName, bankBranch, bankCity, bankProvince) VALUES
  (1, '示例银行', '示例银行', '6200000000000001', '13800000001', '6200********0001', '800000001', '代理一号', '示例支行', '示例市', '示例省'),
  (2, '示例银行', '示例银行', '6200000000000002', '13800000002', '6200********0002', '800000002', '客户二号', '示例支行', '示例市', '示例省');
INSERT INTO symbols (symbolID, symbolName, cnName, disTime, enable, isDisplay, investBase, currentPrice, stepValue, listorder) VALUES
  (1, 'XAUUSD', '黄金', '00:00-24:00', 0, 1, 10, 1980.50, 0.01, 1),
  (2, 'XAGUSD', '白银', '00:00-24:00', 0, 1, 10, 23.450, 0.001, 2),
  (3, 'EURUSD', '欧元美元', '00:00-24:00', 0, 1, 10, 1.08530, 0.00001, 3),
  (4, 'GBPUSD', '英镑美元', '00:00-24:00', 0, 1, 10, 1.26410, 0.00001, 4),
  (5, 'USDJPY', '美元日元', '00:00-24:00', 0, 1, 10, 148.520, 0.001, 5),
  (6, 'USOIL', '原油', '00:00-24:00', 1, 0, 10, 78.30, 0.01, 6);
INSERT INTO risk_group_inc (type, symbolID, optionType, disTime, payout, minPos, maxPos, stepValue)
SELECT t.type, s.symbolID, c.optionType, c.disTime, c.payout, 10, 5000, 10
FROM symbols s
CROSS JOIN (SELECT 1 AS type UNION SELECT 2) t
CROSS JOIN (SELECT '60S' AS optionType, '60秒' AS disTime, 0.80 AS payout UNION SELECT '180S', '180秒', 0.82
            UNION SELECT '300S', '300秒', 0.85 UNION SELECT '15M', '15分钟', 0.85) c
ORDER BY s.symbolID, t.type, c.payout;
INSERT INTO binary_orders (accountID, openTime, originalRate, currentRate, position, amount, status, currentTime, payout, userID, profit, symbolID, optionType) VALUES
  (2, NOW() - INTERVAL 3 DAY, 1979.20, 1980.10, 'call', 100, 'won', NOW() - INTERVAL 3 DAY + INTERVAL 60 SECOND, 0.80, 2, 80, 1, '60S'),
  (2, NOW() - INTERVAL 2 DAY, 1.08500, 1.08550, 'put', 200, 'lost', NOW() - INTERVAL 2 DAY + INTERVAL 180 SECOND, 0.82, 2, -200, 3, '180S'),
  (2, NOW() - INTERVAL 1 DAY, 148.510, 148.510, 'call', 100, 'tie', NOW() - INTERVAL 1 DAY + INTERVAL 300 SECOND, 0.85, 2, 0, 5, '300S'),
  (1, NOW() - INTERVAL 2 DAY, 23.460, 23.410, 'put', 500, 'won', NOW() - INTERVAL 2 DAY + INTERVAL 60 SECOND, 0.80, 1, 400, 2, '60S');
INSERT INTO capital_flow (userID, preBalance, amount, externalID, type, changeTime) VALUES
  (2, 0, 2000, 'D0002', 0, UNIX_TIMESTAMP(NOW() - INTERVAL 10 DAY)),
  (2, 2000, -100, '1', 3, UNIX_TIMESTAMP(NOW() - INTERVAL 3 DAY)),
  (2, 1900, 180, '1', 4, UNIX_TIMESTAMP(NOW() - INTERVAL 3 DAY + INTERVAL 60 SECOND)),
  (2, 2080, -200, '2', 3, UNIX_TIMESTAMP(NOW() - INTERVAL 2 DAY)),
  (2, 1880, -100, '3', 3, UNIX_TIMESTAMP(NOW() - INTERVAL 1 DAY)),
  (2, 1780, 100, '3', 19, UNIX_TIMESTAMP(NOW() - INTERVAL 1 DAY + INTERVAL 300 SECOND)),
  (1, 0, 50000, 'D0001', 0, UNIX_TIMESTAMP(NOW() - INTERVAL 20 DAY)),
  (1, 50000, -500, '4', 3, UNIX_TIMESTAMP(NOW() - INTERVAL 2 DAY)),
  (1, 49500, 900, '4', 4, UNIX_TIMESTAMP(NOW() - INTERVAL 2 DAY + INTERVAL 60 SECOND));
INSERT INTO artical (title, content, authorName, receiverType, receiver, startTime, endTime, creatTime) VALUES
  ('系统公告', '交易时间为周一至周六凌晨。', '系统', 0, 0, NOW() - INTERVAL 5 DAY, NOW() + INTERVAL 30 DAY, NOW() - INTERVAL 5 DAY),
  ('入金到账', '您的入金 2000.00 已到账。', '系统', 1, 2, NOW() - INTERVAL 10 DAY, NOW() + INTERVAL 30 DAY, NOW() - INTERVAL 10 DAY);
